/*
 * Notifications menu entry that hosts the notification center view model and reports views of it
 * to Mixpanel. Each activation fires one event for opening the center, with the unread count, and
 * one event for each listed notification. The hosted notification center also serves as the
 * INotificationUIHandler that other code reads from this screen.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using NotificationCenter.Controls.ViewModels;
using NotificationCenter.Infrastructure.Handlers;
using Tellenor.App.Extension;
using Tellenor.App.Models;
using Tellenor.App.Properties;
using Tellenor.Entity.Models;
using Tellenor.Service;
using Tellenor.Service.Contracts;
using Tellenor.Service.Helper;

namespace Tellenor.App.ViewModels;

public class NotificationsViewModel : ConnectionStatus
{
  private DummyViewModel _NotificationCenterView;

  public NotificationsViewModel(
    DummyViewModel ncViewModel,
    IMixpanelService mixpanelService,
    ISentryService sentryService)
  {
    this.DisplayName = "ic_menu_notification";
    // The icon is looked up by the same key as DisplayName. The as cast gives null if the resource
    // is not a DrawingImage.
    this.DisplayImage = Application.Current.Resources[this.DisplayName] as System.Windows.Media.DrawingImage;
    this.DisplayItemName = Resources.NotificationsMenuText;
    this.NotificationCenterView = ncViewModel;
    this.MixpanelService = mixpanelService;
    this.SentryService = sentryService;
    // Takes the language part of the setting: "en-US" gives "en", and a value with no hyphen is
    // used whole.
    ncViewModel.Locale = Properties.Settings.Default.AppLanguage.Split('-').FirstOrDefault();
  }

  public DummyViewModel NotificationCenterView
  {
    get => this._NotificationCenterView;
    set
    {
      this._NotificationCenterView = value;
      this.NotifyOfPropertyChange(() => this.NotificationCenterView);
    }
  }

  protected override void OnActivate()
  {
    base.OnActivate();
    // Failures while sending the view events are logged to Sentry and do not stop activation.
    try
    {
      this.SendMixpanelEvent();
      this.SendViewNotificationMixpanelEvent();
    }
    catch (Exception ex)
    {
      this.SentryService.LoggingException(ex);
    }
  }

  public IMixpanelService MixpanelService { get; }

  public ISentryService SentryService { get; }

  public INotificationUIHandler NotificationUIHandler
  {
    get => this.NotificationCenterView;
  }

  private void SendMixpanelEvent()
  {
    Dictionary<string, object> propertiesDictionary = new MixpanelProperties().MixPanelPropertiesDictionary;
    propertiesDictionary.Add("pending_notifications", this.UnreadNotificationCount);
    this.MixpanelService.FireEvent(Tellenor.Service.MixpanelEvents.app_view_notification_center, Tellenor.Entity.Models.AtomModel.HostingID, propertiesDictionary);
  }

  private void SendViewNotificationMixpanelEvent()
  {
    // The loop runs on a thread pool task, so it ends after OnActivate returns, and its exceptions
    // are outside the try there. Null entries and entries with no Notification are skipped.
    Task.Run(() =>
   {
    var notifications = this.NotificationCenterView.Notifications;
    if (notifications == null)
        return;
    foreach (NotificationViewModel viewModel in notifications)
    {
        if (viewModel?.Notification == null)
            continue;
        this.MixpanelService.FireEvent(Tellenor.Service.MixpanelEvents.app_view_notification, Tellenor.Entity.Models.AtomModel.HostingID, viewModel.Notification.GetMixpanelPropertiesForNotification());
    }
   });
  }
}
