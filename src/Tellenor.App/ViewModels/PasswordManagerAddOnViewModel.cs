/*
 * Password manager add-on details screen, built like the dedicated IP dialog: each activation
 * loads localized HTML from the caching service into HtmlContent. Buying logs a Mixpanel click
 * with Popup and PureKeep as the interface and screen, closes the screen and publishes an
 * OnPurchaseAddon message for purekeep. DisplayName holds an icon resource key.
 */
#nullable enable
using System.Collections.Generic;
using Caliburn.Micro;
using Tellenor.App.Models;
using Tellenor.Service;
using Tellenor.Service.Contracts;
using Tellenor.Service.Helper;

namespace Tellenor.App.ViewModels;

public class PasswordManagerAddOnViewModel : ConnectionStatus
{
  private string _HtmlContent;
  private IEventAggregator _events;

  public string HtmlContent
  {
    get => this._HtmlContent;
    set
    {
      this._HtmlContent = value;
      this.NotifyOfPropertyChange(() => this.HtmlContent);
    }
  }

  public IMixpanelService MixpanelService { get; }

  public ICachingService CachingService { get; }

  public PasswordManagerAddOnViewModel(
    IMixpanelService mixpanelService,
    ICachingService cachingService,
    IEventAggregator eventAggregator)
  {
    this.MixpanelService = mixpanelService;
    this.CachingService = cachingService;
    this._events = eventAggregator;
    this.DisplayName = "ic_password_manager";
  }

  protected override void OnActivate()
  {
    base.OnActivate();
    // The content reloads on every activation, so it follows the current app language.
    string path = Common.CachedFiles.GetLocalizedFilename("password-manager-addon-details", Tellenor.Service.Helper.Common.AppLanguageLocale);
    this.HtmlContent = this.CachingService.GetContent(path);
  }

  public void Cancel() => this.TryClose();

  public async void GetPwmAddOn()
  {
    this.SendPwmAddonMixpanelEvent();
    // The screen closes before the message is published, so the purchase handler runs with it
    // already gone.
    this.TryClose();
    await this._events.PublishOnUIThreadAsync(new OnPurchaseAddon()
    {
      AddonType = AddonType.purekeep
    });
  }

  private void SendPwmAddonMixpanelEvent()
  {
    Dictionary<string, object> propertiesDictionary = new MixpanelProperties().MixPanelPropertiesDictionary;
    propertiesDictionary.Add("addon", "pure_keep");
    propertiesDictionary.Add("selected_interface", "Popup");
    propertiesDictionary.Add("selected_interface_screen", "PureKeep");
    this.MixpanelService.FireEvent(Tellenor.Service.MixpanelEvents.app_click_addon, Tellenor.Entity.Models.AtomModel.HostingID, propertiesDictionary);
  }
}
