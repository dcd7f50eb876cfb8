/*
 * Refer-a-friend tab. On activation it marks itself as the active tab, logs a view event and
 * publishes a message with IsError false. The share actions get the referral link, reading the
 * stored one first, then either open a mail client with it or copy it to the clipboard with a
 * brief "copied" notice. Exceptions in these actions are swallowed, so a failed fetch does nothing
 * visible. Every Mixpanel event merges the shared base properties with properties for that action.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Caliburn.Micro;
using MahApps.Metro.Controls;
using Tellenor.App.Extension;
using Tellenor.App.Helper;
using Tellenor.App.Models;
using Tellenor.App.Properties;
using Tellenor.App.UserControls;
using Tellenor.Entity.Enums;
using Tellenor.Entity.Models;
using Tellenor.Service;
using Tellenor.Service.Contracts;
using Tellenor.Service.Helper;

namespace Tellenor.App.ViewModels;

public class ReferAFriendViewModel : ConnectionStatus
{
  private ISentryService _sentryService;
  private IEventAggregator _events;
  private IMixpanelService _mixpanelService;
  private IDialerToServerService _dialerToServerService;
  /// <summary>
  /// The tab active before this one; the view event reports it as the screen the user came from.
  /// </summary>
  private string _lastActiveTab;
  /// <summary>
  /// Hides the "link copied" notice soon after a copy.
  /// </summary>
  private Timer LinkCopiedNotifTimer;
  private bool _ShowLinkCopied;

  public bool ShowLinkCopied
  {
    get => this._ShowLinkCopied;
    set
    {
      this._ShowLinkCopied = value;
      this.NotifyOfPropertyChange(() => this.ShowLinkCopied);
    }
  }

  public ReferAFriendViewModel(
    IEventAggregator events,
    ISentryService sentryService,
    IMixpanelService mixpanelService,
    IDialerToServerService dialerToServerService)
  {
    this.DisplayName = "ic_menu_gift";
    this.DisplayImage = Application.Current.Resources[this.DisplayName] as DrawingImage;
    this.DisplayItemName = Resources.ReferAFriendMenuText;
    this._sentryService = sentryService;
    this._events = events;
    this._mixpanelService = mixpanelService;
    this._dialerToServerService = dialerToServerService;
  }

  protected override async void OnActivate()
  {
    // Order matters here. The previous tab is captured before ActiveTab is overwritten. The view
    // properties read Common.IsInitiatedByUser before it is set to true, so if a caller cleared
    // the flag, one Popup view is logged and later views count as user-initiated.
    this._lastActiveTab = Tellenor.Entity.Models.AtomModel.ActiveTab.ToString();
    Tellenor.Entity.Models.AtomModel.ActiveTab = TabScreen.ReferAFriend;
    Dictionary<string, object> propertiesForReferAfriendView = this.GetMixpanelPropertiesForReferAFriendView();
    this.SendMixpanelEvent(Tellenor.Service.MixpanelEvents.app_view_refer_a_friend, propertiesForReferAfriendView);
    Common.IsInitiatedByUser = true;
    this.ShowLinkCopied = false;
    await this._events.PublishOnUIThreadAsync(new OnErrorMessage()
    {
      IsError = false
    });
  }

  public async void SendEmail()
  {
    try
    {
      this.SendMixpanelEvent(Tellenor.Service.MixpanelEvents.app_click_refer_a_friend, this.GetShareButtonMixpanelProperties());
      string mailSubject = Resources.ReferAFriendEmailSubject;
      string link = await this.GetLink();
      // Without a link, no mail window opens.
      if (string.IsNullOrEmpty(link))
        return;
      // %0D%0A is a URL-encoded line break between the message text and the link in the mailto
      // body.
      string body = string.Format("{0}%0D%0A{1}", Resources.ReferAFriendEmailContent, link);
      Process.Start("mailto:?subject=" + mailSubject + " &body=" + body);
    }
    catch (Exception ex)
    {
    }
  }

  public async void CopyLinkButton()
  {
    try
    {
      this.SendMixpanelEvent(Tellenor.Service.MixpanelEvents.app_click_refer_a_friend, this.GetShareButtonMixpanelProperties());
      // If GetLink returns null, Clipboard.SetText throws, and the catch skips the notice and the
      // timer.
      Clipboard.SetText(await this.GetLink());
      this.ShowLinkCopied = true;
      this.InitializeLinkCopiedNotifTimer();
    }
    catch (Exception ex)
    {
    }
  }

  public void LearnMore()
  {
    try
    {
      BrowserHelper.OpenBrowser("", "https://www.provider.example/", true);
    }
    catch (Exception ex)
    {
    }
  }

  /// <summary>
  /// Uses the cached link first. Otherwise it is fetched from the server and stored in the profile,
  /// so later calls skip the request. Returns null when the response has no link or on an exception.
  /// </summary>
  private async Task<string> GetLink()
  {
    try
    {
      string replaceableLink = Common.GetReferAFriendLink();
      if (string.IsNullOrEmpty(replaceableLink))
      {
        replaceableLink = (await this._dialerToServerService.GetReferAFrinedCountAndLink())?.body?.ReferalLink;
        if (!string.IsNullOrEmpty(replaceableLink))
          Tellenor.Entity.Models.AtomModel.Profile.body.ReferralLink = replaceableLink;
      }
      return replaceableLink;
    }
    catch (Exception ex)
    {
    }
    return null;
  }

  private void InitializeLinkCopiedNotifTimer()
  {
    // A repeat copy stops the previous timer and starts a fresh 800 ms one, so the notice stays up
    // 800 ms after the latest click.
    this.LinkCopiedNotifTimer?.Stop();
    this.LinkCopiedNotifTimer = new Timer(800.0);
    this.LinkCopiedNotifTimer.Elapsed += this.LinkCopiedNotifTimer_Elapsed;
    this.LinkCopiedNotifTimer.AutoReset = true;
    this.LinkCopiedNotifTimer.Start();
  }

  /// <summary>
  /// System.Timers.Timer raises Elapsed on a thread pool thread. Stopping the timer here makes the
  /// AutoReset timer fire only once.
  /// </summary>
  private void LinkCopiedNotifTimer_Elapsed(object sender, ElapsedEventArgs e)
  {
    this.ShowLinkCopied = false;
    this.LinkCopiedNotifTimer.Stop();
  }

  private Dictionary<string, object> GetShareButtonMixpanelProperties()
  {
    return new Dictionary<string, object>()
    {
      {
        "selected_interface_screen",
        "Refer a friend"
      },
      {
        "selected_interface",
        "Share button"
      },
      {
        "initiated_by",
        "User"
      }
    };
  }

  private Dictionary<string, object> GetMixpanelPropertiesForReferAFriendView()
  {
    Dictionary<string, object> forReferAfriendView = new Dictionary<string, object>();
    // "quickconnect" in any casing is reported as "Dashboard", and the field keeps that
    // replacement. A null tab is added as a null value.
    if (this._lastActiveTab?.ToLower() == "quickconnect")
      this._lastActiveTab = "Dashboard";
    forReferAfriendView.Add("selected_interface_screen", this._lastActiveTab);
    // The flag separates a menu click from a popup raised by the session rating policy.
    if (Common.IsInitiatedByUser)
    {
      forReferAfriendView.Add("selected_interface", "Menu button");
      forReferAfriendView.Add("initiated_by", "User");
    }
    else
    {
      forReferAfriendView.Add("selected_interface", "Popup");
      forReferAfriendView.Add("initiated_by", "Session rating policy");
    }
    return forReferAfriendView;
  }

  private void SendMixpanelEvent(
    string eventName,
    Dictionary<string, object> mixpanelProperties = null)
  {
    // Dictionary.Add throws ArgumentException if an extra key is already in the base properties.
    Dictionary<string, object> propertiesDictionary = new MixpanelProperties().MixPanelPropertiesDictionary;
    if (mixpanelProperties != null)
    {
      foreach (KeyValuePair<string, object> keyValuePair in mixpanelProperties)
        propertiesDictionary.Add(keyValuePair.Key, keyValuePair.Value);
    }
    this._mixpanelService.FireEvent(eventName, Tellenor.Entity.Models.AtomModel.HostingID, propertiesDictionary);
  }
}
