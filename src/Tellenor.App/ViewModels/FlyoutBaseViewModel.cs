/*
 * Base for flyout panels: the header, position and theme are change-notifying properties, and four
 * toggles read and write Common.UserSettings directly instead of local fields. Each toggle setter
 * passes the value to a view model resolved from the container, raises change notification and
 * saves settings, which keeps the flyout and the other screens in step. Navigation requests go out
 * as messages on EventAggregator, which a derived class assigns. An OnSettingsUpdates message
 * makes the toggles notify again, so bindings reread the shared settings.
 */
#nullable enable
using System.Windows;
using Caliburn.Micro;
using MahApps.Metro.Controls;
using Tellenor.App.Extension;
using Tellenor.App.Helper;
using Tellenor.App.Models;
using Tellenor.App.Properties;
using Tellenor.App.UserControls;
using Tellenor.Entity.Models;
using Tellenor.Service.Contracts;

namespace Tellenor.App.ViewModels;

public abstract class FlyoutBaseViewModel : 
  ConnectionStatus, 
  IHandle<Tellenor.App.Models.OnSettingsUpdates>
{
  private string header;
  private bool isOpen;
  private Position position;

  /// <summary>
  /// Assigned by derived classes. RedirectToLocationsScreen skips publishing when this is null; the
  /// other Redirect methods need it set.
  /// </summary>
  public IEventAggregator? EventAggregator { get; set; }

  private FlyoutTheme theme = FlyoutTheme.Dark;

  public FlyoutBaseViewModel()
  {
  }

  public string Header
  {
    get => this.header;
    set
    {
      // The equality guard keeps PropertyChanged from firing when the value does not change.
      // Position and Theme use the same guard.
      if (value == this.header)
        return;
      this.header = value;
      this.NotifyOfPropertyChange(() => this.Header);
    }
  }

  public Position Position
  {
    get => this.position;
    set
    {
      if (value == this.position)
        return;
      this.position = value;
      this.NotifyOfPropertyChange(() => this.Position);
    }
  }

  public FlyoutTheme Theme
  {
    get => this.theme;
    set
    {
      if (value == this.theme)
        return;
      this.theme = value;
      this.NotifyOfPropertyChange(() => this.Theme);
    }
  }

  public bool IsIksEnable
  {
    get => Common.UserSettings.IsIksEnable;
    set
    {
      // While a VPN session is up or starting, the user only sees a disconnect prompt. The
      // setting, the notification and the save are all skipped.
      if (Tellenor.Entity.Models.AtomModel.IsConnected || Tellenor.Entity.Models.AtomModel.IsConnecting)
      {
        IoC.Get<SettingsViewModel>().ShowDisconnectVPNMetroWindow(Resources.IKSDisconnectVPN, Resources.Caution);
      }
      else
      {
        IoC.Get<SettingsViewModel>().IsIksEnable = value;
        this.NotifyOfPropertyChange(() => this.IsIksEnable);
        Common.UserSettings.IsIksEnable = value;
        // The connection model reads its copy back from the settings just written, so both agree
        // before the save persists them.
        Tellenor.Entity.Models.AtomModel.IsIksEnable = Common.UserSettings.IsIksEnable;
        Common.SaveSettings(true);
      }
    }
  }

  public bool IsAutoConnect
  {
    get => Common.UserSettings.AutoConnect;
    set
    {
      IoC.Get<SettingsViewModel>().IsAutoConnect = value;
      this.NotifyOfPropertyChange(() => this.IsAutoConnect);
      Common.UserSettings.AutoConnect = value;
      Common.SaveSettings(true);
    }
  }

  public bool IsBypassCensorship
  {
    get => Common.UserSettings.PhysicalServer;
    set
    {
      // Bypass censorship and streaming servers exclude each other. If streaming is on, the user
      // must confirm, and Cancel leaves both unchanged. On OK, streaming is turned off through its
      // own setter, which finds bypass still off and saves without a second prompt.
      if (this.IsStreamingServers)
      {
        if (MessageBoxExtended.Show(Resources.EnableBypassCensorshipMsg, Resources.MessageBoxAlertCaption, MessageBoxButton.OKCancel, "", false, Resources.Proceed, Resources.Cancel) != MessageBoxResult.OK)
          return;
        this.IsStreamingServers = false;
        this.NotifyOfPropertyChange(() => this.IsStreamingServers);
      }
      IoC.Get<CountriesConnectViewModel>().IsPhysicalServers = value;
      this.NotifyOfPropertyChange(() => this.IsBypassCensorship);
      Common.UserSettings.PhysicalServer = value;
      Common.SaveSettings(true);
    }
  }

  public bool IsStreamingServers
  {
    get => Common.UserSettings.StreamingServer;
    set
    {
      // Same rule as IsBypassCensorship in reverse: confirming here turns bypass off before this
      // value is applied.
      if (this.IsBypassCensorship)
      {
        if (MessageBoxExtended.Show(Resources.EnableStreamingServerMsg, Resources.MessageBoxAlertCaption, MessageBoxButton.OKCancel, "", false, Resources.Proceed, Resources.Cancel) != MessageBoxResult.OK)
          return;
        this.IsBypassCensorship = false;
        this.NotifyOfPropertyChange(() => this.IsBypassCensorship);
      }
      IoC.Get<CountriesConnectViewModel>().IsStreamingServers = value;
      this.NotifyOfPropertyChange(() => this.IsStreamingServers);
      Common.UserSettings.StreamingServer = value;
      Common.SaveSettings(true);
    }
  }

  /// <summary>
  /// Each Redirect method sets a single flag on an OnLoginAttemptMessage, asking its listener to
  /// open that one screen.
  /// </summary>
  public async void RedirectToProtocol()
  {
    await this.EventAggregator.PublishOnUIThreadAsync(new OnLoginAttemptMessage()
    {
      ShowProtocol = true
    });
  }

  public async void RedirectToSplit()
  {
    await this.EventAggregator.PublishOnUIThreadAsync(new OnLoginAttemptMessage()
    {
      ShowSplitTunneling = true
    });
  }

  public async void RedirectToSettings()
  {
    await this.EventAggregator.PublishOnUIThreadAsync(new OnLoginAttemptMessage()
    {
      ShowSettings = true
    });
  }

  /// <summary>
  /// Unlike the Redirect methods above, this publishes synchronously and does nothing when no
  /// aggregator is set.
  /// </summary>
  public void RedirectToLocationsScreen()
  {
    this.EventAggregator?.PublishOnUIThread(new NavigateToRequest()
    {
      ViewModelType = typeof (CountriesConnectViewModel)
    });
  }

  public void ShowStreamingInfo()
  {
    MessageBoxExtended.Show(Resources.StreamingServerInfo, Resources.ObfuscationConnectionDetail, MessageBoxButton.OK, "", false, "", "");
  }

  public void ShowCensorshipInfo()
  {
    MessageBoxExtended.Show(Resources.BypassCensorshipInfo, Resources.P2PConnectionDetail, MessageBoxButton.OK, "", false, "", "");
  }

  /// <summary>
  /// Runs only while the instance is subscribed, as the connection details flyout does in its
  /// constructor. The four notifications make bindings reread Common.UserSettings after changes
  /// made elsewhere.
  /// </summary>
  public void Handle(Tellenor.App.Models.OnSettingsUpdates message)
  {
    this.NotifyOfPropertyChange(() => this.IsIksEnable);
    this.NotifyOfPropertyChange(() => this.IsAutoConnect);
    this.NotifyOfPropertyChange(() => this.IsStreamingServers);
    this.NotifyOfPropertyChange(() => this.IsBypassCensorship);
  }
}
