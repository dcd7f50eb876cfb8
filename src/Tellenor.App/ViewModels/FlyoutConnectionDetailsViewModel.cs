/*
 * Connection details flyout docked at the bottom. It shows the speed test results taken during a
 * connection, opens add-on pages or dialogs for port forwarding and dedicated IP, and logs these
 * clicks to Mixpanel. It subscribes itself to the event aggregator when constructed, so speed
 * results and settings updates arrive through the two Handle methods. The speed strings are cached
 * in downloadSpeed and uploadSpeed, so reopening the flyout while a test runs can restore the last
 * result.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using MahApps.Metro.Controls;
using Tellenor.App.Extension;
using Tellenor.App.Helper;
using Tellenor.App.Models;
using Tellenor.App.Properties;
using Tellenor.App.UserControls;
using Tellenor.Entity.Models;
using Tellenor.Service;
using Tellenor.Service.Contracts;
using Tellenor.Service.Helper;
using Tellenor.SpeedTest.Enums;

namespace Tellenor.App.ViewModels;

public class FlyoutConnectionDetailsViewModel : 
  FlyoutBaseViewModel,
  IHandle<OnSpeedMeasurementResponse>
{
  /// <summary>
  /// The same instance as the base EventAggregator, held here for the subscription.
  /// </summary>
  private IEventAggregator _eventAggregator;
  private string downloadSpeed = string.Empty;
  private string uploadSpeed = string.Empty;

  public FlyoutConnectionDetailsViewModel(
    IEventAggregator eventAggregator,
    IWindowManager windowManager,
    GetDedicatedAddOnViewModel dedicatedAddOnViewModel,
    IMixpanelService mixpanelService)
  {
    this._eventAggregator = eventAggregator;
    this.EventAggregator = eventAggregator;
    this._eventAggregator.Subscribe(this);
    this.Header = "";
    this.Position = Position.Bottom;
    this.Theme = FlyoutTheme.Light;
    this.WindowManager = windowManager;
    this.MixpanelService = mixpanelService;
    this.DedicatedAddOnViewModel = dedicatedAddOnViewModel;
    // Fills the displayed speeds with the base class defaults until a measurement arrives.
    this.SetDefaultValueOfDownloadAndUploadSpeed();
  }

  public IWindowManager WindowManager { get; }

  public IMixpanelService MixpanelService { get; }

  private GetDedicatedAddOnViewModel DedicatedAddOnViewModel { get; set; }

  protected override void OnViewLoaded(object view) => base.OnViewLoaded(view);

  protected override void OnActivate()
  {
    // The speed display is touched only when network analysis is enabled. Otherwise the loader
    // flag keeps its current value.
    if (Tellenor.Entity.Models.AtomModel.IsEnableNetworkAnalysis)
    {
      if (Tellenor.Entity.Models.SpeedMeasurementModel.IsDuringConnectionSpeedTestProcessStarted)
      {
        // A test during the connection is running: show the loader and reset the display. Then put
        // the cached strings back, but only if the displayed download value and the cached upload
        // value are both non-empty.
        this.IsDisplaySpeedMeasurmentLoader = true;
        this.SetDefaultValueOfDownloadAndUploadSpeed();
        if (!string.IsNullOrEmpty(this.DownloadSpeedInMBs) && !string.IsNullOrEmpty(this.uploadSpeed))
        {
          this.DownloadSpeedInMBs = this.downloadSpeed;
          this.UploadSpeedInMBs = this.uploadSpeed;
        }
      }
      else
        this.IsDisplaySpeedMeasurmentLoader = false;
    }
    base.OnActivate();
  }

  public void OnEnabledPortsClicked()
  {
    // The link goes through Common.GenerateLink before it opens. The add-on click event fires only
    // when PortForwardingDetailsStatus is 0.
    string url = this.PortForwardingDetailsStatus == 0 ? "https://www.provider.example/" : "https://www.provider.example/";
    BrowserHelper.OpenBrowser("", Common.GenerateLink(url), true);
    if (this.PortForwardingDetailsStatus != 0)
      return;
    this.SendPFAddonClickMixpanelEvent();
  }

  public void OnIPTypeClicked()
  {
    // Already connected on a dedicated IP: nothing is shown. Subscribed but not connected on one:
    // only an info message appears. In every other case the purchase details dialog opens.
    if (ConnectionStatus.IsDedicated)
      return;
    if (ConnectionStatus.IsDedicatedSubscribed)
    {
      MessageBoxExtended.Show(Resources.ConnectToDedicatedIPText, Resources.DedicatedIPHeading, MessageBoxButton.OK, "", false, Resources.OK);
    }
    else
    {
      // The min and max sizes match, so the dialog is a fixed 550 by 565, borderless and kept out
      // of the taskbar.
      Dictionary<string, object> settings = new Dictionary<string, object>()
      {
        {
          "WindowStyle",
          WindowStyle.None
        },
        {
          "Title",
          App.AppName
        },
        {
          "MaxWidth",
          550
        },
        {
          "MaxHeight",
          565
        },
        {
          "MinWidth",
          550
        },
        {
          "MinHeight",
          565
        },
        {
          "ShowInTaskbar",
          false
        }
      };
      // The event is sent first because ShowDialog blocks until the dialog closes.
      this.SendDedicatedIPAddonDetailMixpanelEvent();
      this.WindowManager.ShowDialog(this.DedicatedAddOnViewModel, settings: settings);
    }
  }

  /// <summary>
  /// Both add-on events add the add-on name and the screen it was clicked from to the shared
  /// Mixpanel base properties. They differ only in event name and add-on.
  /// </summary>
  private void SendDedicatedIPAddonDetailMixpanelEvent()
  {
    Dictionary<string, object> propertiesDictionary = new MixpanelProperties().MixPanelPropertiesDictionary;
    propertiesDictionary.Add("addon", "dedicated_ip");
    propertiesDictionary.Add("selected_interface", "connection_details");
    propertiesDictionary.Add("selected_interface_screen", "Dashboard");
    this.MixpanelService.FireEvent(Tellenor.Service.MixpanelEvents.app_click_addon_details, Tellenor.Entity.Models.AtomModel.HostingID, propertiesDictionary);
  }

  private void SendPFAddonClickMixpanelEvent()
  {
    Dictionary<string, object> propertiesDictionary = new MixpanelProperties().MixPanelPropertiesDictionary;
    propertiesDictionary.Add("addon", "portforwarding");
    propertiesDictionary.Add("selected_interface", "connection_details");
    propertiesDictionary.Add("selected_interface_screen", "Dashboard");
    this.MixpanelService.FireEvent(Tellenor.Service.MixpanelEvents.app_click_addon, Tellenor.Entity.Models.AtomModel.HostingID, propertiesDictionary);
  }

  public void Handle(OnSpeedMeasurementResponse message)
  {
    // Results taken before or after a connection clear the cached strings, so a later activation
    // does not restore stale values. Only a pre-connection result that carries data is stored: its
    // download speed becomes the user's base speed, saved with the measurement time.
    if (message.speedMeasurementType == SpeedMeasurementType.PreConnection || message.speedMeasurementType == SpeedMeasurementType.PostConnection)
    {
      this.downloadSpeed = string.Empty;
      this.uploadSpeed = string.Empty;
      this.SetDefaultValueOfDownloadAndUploadSpeed();
      if (message.speedMeasurementType != SpeedMeasurementType.PreConnection || message.speedMeasurementData == null)
        return;
      Common.UserSettings.PreConnectionBaseSpeedOfUser = Convert.ToDouble(message.speedMeasurementData.DownloadSpeedMbs);
      Common.UserSettings.PreConnectionSpeedMeasurementTime = Tellenor.Entity.Models.SpeedMeasurementModel.PreConnectionSpeedMeasurementTime;
      Common.SaveSettings(true);
    }
    else
    {
      // Any other measurement type is ignored.
      if (message.speedMeasurementType != SpeedMeasurementType.DuringConnection)
        return;
      if (message.IsErrorOccuredDuringSpeedMeasurement == true)
      {
        this.IsDisplaySpeedMeasurmentLoader = false;
        this.SetDefaultValueOfDownloadAndUploadSpeed();
      }
      else
      {
        // For example, a DownloadSpeedMbs of 42.5 is shown as "42.5 Mb/s". The strings are also
        // kept in the fields for OnActivate to restore.
        this.downloadSpeed = message.speedMeasurementData.DownloadSpeedMbs + " Mb/s";
        this.uploadSpeed = message.speedMeasurementData.UploadSpeedMbs + " Mb/s";
        this.DownloadSpeedInMBs = this.downloadSpeed;
        this.UploadSpeedInMBs = this.uploadSpeed;
        this.IsDisplaySpeedMeasurmentLoader = false;
      }
    }
  }
}
