using System.Linq;
using System.Windows;
using Caliburn.Micro;
using NotificationCenter.Controls.ViewModels;
using Tellenor.App.Helper;
using Tellenor.App.Properties;
using Tellenor.App.ViewModels;
using Tellenor.Core;
using Tellenor.Entity.Models;
using Tellenor.Service;

namespace Tellenor.App
{
    public partial class App
    {
        public const string AppName = "Tellenor";

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Execute.InitializeWithDispatcher();
            var events = new EventAggregator();
            var windowManager = new WindowManager();
            var sentryService = new SentryService();
            var mixpanelService = new MixpanelService("", sentryService);
            var dialerToServerService = new DialerToServerService("https://api.provider.example/");
            var cachingService = new CachingService();
            var atomService = new AtomService();
            var updateViewModel = new UpdateViewModel(dialerToServerService);
            var countries = new CountriesConnectViewModel();
            var quickConnect = new TellenorQuickConnectViewModel(dialerToServerService, atomService, sentryService, mixpanelService, events, countries, new ConnectionStatusViewModel(), updateViewModel, null, null);
            var settings = new TellenorSettingsViewModel(events, atomService, mixpanelService, updateViewModel, null, countries, quickConnect);
            var notifications = new NotificationsViewModel(new DummyViewModel(), mixpanelService, sentryService);
            var auth = new AuthViewModel(events, dialerToServerService, atomService, sentryService, mixpanelService, updateViewModel,
                new BackgroundWorker(dialerToServerService, notifications), null, null, new FusionAuthFactory());
            var flyout = new FlyoutConnectionDetailsViewModel(events, windowManager, new GetDedicatedAddOnViewModel(mixpanelService, cachingService, events), mixpanelService);
            var shell = new ShellViewModel(events, windowManager, auth, flyout, new PasswordManagerAddOnViewModel(mixpanelService, cachingService, events), new GetAddonViewModel(),
                quickConnect, countries, settings, new ReferAFriendViewModel(events, sentryService, mixpanelService, dialerToServerService), notifications,
                new MemberLinksViewModel(atomService, events, sentryService, updateViewModel) { DisplayItemName = "Member links" });
            var instances = new object[] { events, windowManager, quickConnect, countries, settings };
            IoC.GetInstance = (type, key) => instances.First(type.IsInstanceOfType);
            AtomModel.IsIksEnable = Common.UserSettings.IsIksEnable;
            Tellenor.Service.Helper.Common.AppLanguageLocale = Settings.Default.AppLanguage.Split('-')[0];
            windowManager.ShowWindow(shell);
        }
    }
}
