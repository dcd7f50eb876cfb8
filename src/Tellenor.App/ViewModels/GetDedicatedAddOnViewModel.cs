/*
 * Dedicated IP add-on details dialog. Each activation loads localized HTML from the caching
 * service into HtmlContent for the view to render. Choosing to buy logs a Mixpanel click, closes
 * the dialog and publishes an OnPurchaseAddon message for dedicated_ip. The purchase itself is
 * left to whatever handles that message.
 */
#nullable enable
using System.Collections.Generic;
using Caliburn.Micro;
using Tellenor.App.Models;
using Tellenor.Service;
using Tellenor.Service.Contracts;
using Tellenor.Service.Helper;

namespace Tellenor.App.ViewModels;

public class GetDedicatedAddOnViewModel : Screen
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

  public GetDedicatedAddOnViewModel(
    IMixpanelService mixpanelService,
    ICachingService cachingService,
    IEventAggregator events)
  {
    this.MixpanelService = mixpanelService;
    this.CachingService = cachingService;
    this._events = events;
  }

  protected override void OnActivate()
  {
    base.OnActivate();
    // The content reloads on every activation, so a change of app language shows the next time the
    // dialog opens.
    string path = Common.CachedFiles.GetLocalizedFilename("dedicated-ip-addon-details", Tellenor.Service.Helper.Common.AppLanguageLocale);
    this.HtmlContent = this.CachingService.GetContent(path);
  }

  public void Cancel() => this.TryClose();

  public async void GetDedicatedAddOn()
  {
    this.SendDedicatedIPAddonMixpanelEvent();
    // The dialog closes before the purchase message is published, so the handler runs with it
    // already gone.
    this.TryClose();
    await this._events.PublishOnUIThreadAsync(new OnPurchaseAddon()
    {
      AddonType = AddonType.dedicated_ip
    });
  }

  private void SendDedicatedIPAddonMixpanelEvent()
  {
    Dictionary<string, object> propertiesDictionary = new MixpanelProperties().MixPanelPropertiesDictionary;
    propertiesDictionary.Add("addon", "dedicated_ip");
    propertiesDictionary.Add("selected_interface", "connection_details");
    propertiesDictionary.Add("selected_interface_screen", "Dashboard");
    this.MixpanelService.FireEvent(Tellenor.Service.MixpanelEvents.app_click_addon, Tellenor.Entity.Models.AtomModel.HostingID, propertiesDictionary);
  }
}
