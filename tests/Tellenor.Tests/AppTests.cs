using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Tellenor.App;
using Tellenor.App.Helper;
using Tellenor.App.Models;
using Tellenor.App.Properties;
using Tellenor.App.ViewModels;
using Tellenor.Core;
using Tellenor.Entity.Enums;
using Tellenor.Entity.Models;
using Tellenor.Service;
using Tellenor.Service.Contracts;
using Tellenor.SpeedTest;
using Tellenor.SpeedTest.Enums;
using Xunit;

namespace Tellenor.Tests
{
    public class AppTests : IHandle<object>, IMixpanelService
    {
        /// <summary>
        /// xUnit creates a class instance per test, so each test starts with a fresh aggregator and
        /// empty record lists.
        /// </summary>
        private readonly EventAggregator _events = new EventAggregator();
        private readonly List<object> _messages = new List<object>();
        private readonly List<(string Name, Dictionary<string, object> Properties)> _analytics = new List<(string, Dictionary<string, object>)>();
        private readonly TellenorQuickConnectViewModel _quickConnect;
        private readonly TellenorSettingsViewModel _settings;

        public AppTests()
        {
            var countries = new CountriesConnectViewModel();
            _quickConnect = new TellenorQuickConnectViewModel(null, new AtomService(), new SentryService(), this, _events, countries, new ConnectionStatusViewModel(), null, null, null);
            _settings = new TellenorSettingsViewModel(_events, new AtomService(), this, null, null, countries, _quickConnect);
            var instances = new object[] { _events, _settings, countries };
            // Returns the first instance assignable to the requested type and ignores the key; a
            // type matching none throws InvalidOperationException.
            IoC.GetInstance = (type, key) => instances.First(type.IsInstanceOfType);
            _events.Subscribe(this);
        }

        /// <summary>
        /// IHandle&lt;object&gt; fits every message type in the aggregator, so each published
        /// message is recorded in publishing order.
        /// </summary>
        public void Handle(object message) => _messages.Add(message);

        public void FireEvent(string eventName, string distinctId, Dictionary<string, object> properties) => _analytics.Add((eventName, properties));

        private static void WaitFor(Func<bool> condition)
        {
            // Polls up to 100 times at 50 ms, about five seconds, then checks once more so a
            // condition that never holds fails the test.
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        [Fact]
        public void SignInStoresTheProfileAndOpensTheDashboard()
        {
            var worker = new BackgroundWorker(new DialerToServerService("http://127.0.0.1:9/"), null);
            new AuthViewModel(_events, null, null, new SentryService(), this, null, worker, null, null, new FusionAuthFactory()).LoginButton();

            WaitFor(() => _messages.OfType<NavigateToRequest>().Any());
            Assert.Equal(typeof(QuickConnectViewModel), _messages.OfType<NavigateToRequest>().Single().ViewModelType);
            Assert.Equal(Environment.UserName, AtomModel.HostingID);
        }

        [Fact]
        public void AccountExpiredButtonsTellTheChoiceApart()
        {
            var messageBox = new MessageBoxViewModel();
            messageBox.PrimaryButton();
            Assert.Equal(MessageBoxResponse.Primary, messageBox.MessageBoxResponse);
            messageBox.SecondaryButton();
            Assert.Equal(MessageBoxResponse.Secondary, messageBox.MessageBoxResponse);
            messageBox.TertiaryButton();
            Assert.Equal(MessageBoxResponse.Tertiary, messageBox.MessageBoxResponse);
        }

        [Fact]
        public void QuickConnectConnectsCancelsAndDisconnects()
        {
            // The flag is static and shared, so it is turned off here and set back on at the end.
            AtomModel.IsEnableNetworkAnalysis = false;
            ConnectionStatus.RecentlyConnected = null;
            // The second press comes while the first is still connecting and cancels it, so the
            // state returns to disconnected with no recent location.
            _quickConnect.ConnectButton();
            _quickConnect.ConnectButton();
            WaitFor(() => ConnectionStatus.IsDisconnected);
            Assert.Null(ConnectionStatus.RecentlyConnected);

            _quickConnect.ConnectButton();
            WaitFor(() => AtomModel.IsConnected);
            Assert.Equal("Fastest location", ConnectionStatus.RecentlyConnected.Name);
            _quickConnect.ConnectButton();
            WaitFor(() => ConnectionStatus.IsDisconnected);
            AtomModel.IsEnableNetworkAnalysis = true;
        }

        [Fact]
        public void FlyoutSavesAutoConnectAndOpensLocations()
        {
            var flyout = new FlyoutConnectionDetailsViewModel(_events, null, null, this);
            var changed = new List<string>();
            flyout.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            flyout.IsAutoConnect = !flyout.IsAutoConnect;
            Assert.Equal(Common.UserSettings.AutoConnect, _settings.IsAutoConnect);
            // One toggle is expected to raise IsAutoConnect three times and to agree with the
            // shared settings view model.
            Assert.Equal(3, changed.Count(name => name == "IsAutoConnect"));

            flyout.RedirectToLocationsScreen();
            Assert.Equal(typeof(CountriesConnectViewModel), _messages.OfType<NavigateToRequest>().Single().ViewModelType);
            flyout.RedirectToSettings();
            Assert.True(_messages.OfType<OnLoginAttemptMessage>().Single().ShowSettings);
        }

        [Fact]
        public void ConnectionDetailsShowSpeedResultsAndRestoreThemOnActivation()
        {
            var flyout = new FlyoutConnectionDetailsViewModel(_events, null, null, this);
            var data = new SpeedMeasurementData { DownloadSpeedMbs = 42.5, UploadSpeedMbs = 7 };
            // With no dispatcher captured, Execute runs the handler inline, so the flyout is
            // updated before the next assertion.
            _events.PublishOnUIThread(new OnSpeedMeasurementResponse { speedMeasurementType = SpeedMeasurementType.DuringConnection, speedMeasurementData = data });
            // 42.5 keeps its decimal and gains the Mb/s suffix; an upload of 7 shows as 7 Mb/s
            // with no decimals.
            Assert.Equal("42.5 Mb/s", flyout.DownloadSpeedInMBs);

            _events.PublishOnUIThread(new OnSpeedMeasurementResponse { speedMeasurementType = SpeedMeasurementType.DuringConnection, IsErrorOccuredDuringSpeedMeasurement = true });
            Assert.Equal("-", flyout.DownloadSpeedInMBs);
            // The flag set around Activate makes activation restore the last good results, upload
            // 7 from the first measurement, after the error showed -.
            SpeedMeasurementModel.IsDuringConnectionSpeedTestProcessStarted = true;
            flyout.Activate();
            SpeedMeasurementModel.IsDuringConnectionSpeedTestProcessStarted = false;
            Assert.Equal("7 Mb/s", flyout.UploadSpeedInMBs);

            _events.PublishOnUIThread(new OnSpeedMeasurementResponse { speedMeasurementType = SpeedMeasurementType.PreConnection, speedMeasurementData = data });
            // A pre-connection measurement is stored as the user's base speed and announced with
            // an OnSettingsUpdates message.
            Assert.Equal(42.5, Common.UserSettings.PreConnectionBaseSpeedOfUser);
            Assert.Contains(_messages, message => message is OnSettingsUpdates);
        }

        [Fact]
        public void DedicatedIpOfferLoadsItsPageAndAsksForThePurchase()
        {
            var offer = new GetDedicatedAddOnViewModel(this, new CachingService(), _events);
            offer.Activate();
            Assert.Contains("Dedicated IP", offer.HtmlContent);

            // One click is expected to fire exactly one app_click_addon event and publish one
            // OnPurchaseAddon message.
            offer.GetDedicatedAddOn();
            Assert.Equal("dedicated_ip", _analytics.Single(e => e.Name == "app_click_addon").Properties["addon"]);
            Assert.Equal(AddonType.dedicated_ip, _messages.OfType<OnPurchaseAddon>().Single().AddonType);
        }

        [Fact]
        public void LanguageChoiceIsSavedAndApplied()
        {
            // The culture en-GB maps to the two-letter service locale en.
            _settings.LanguageItemClicked(new LanguageModel { Name = "English", Code = "en-GB" });
            Assert.Equal("en-GB", Settings.Default.AppLanguage);
            Assert.Equal("en-GB", Thread.CurrentThread.CurrentUICulture.Name);
            Assert.Equal("en", Tellenor.Service.Helper.Common.AppLanguageLocale);
        }

        [Fact]
        public void MemberLinksActivationMarksItsTabAndClearsTheError()
        {
            // Activation alone marks the tab and publishes OnErrorMessage with IsError false.
            new MemberLinksViewModel(null, _events, null, null).Activate();
            Assert.Equal(TabScreen.MemberLinkScreen, AtomModel.ActiveTab);
            Assert.False(_messages.OfType<OnErrorMessage>().Single().IsError);
        }

        [Fact]
        public void GenerateLinkAddsTheTrackingQuery()
        {
            // The tracking query joins with ? on a bare URL and with & when the URL already has a
            // query.
            Assert.StartsWith("https://a.example/p?utm_source=", Common.GenerateLink("https://a.example/p"));
            Assert.StartsWith("https://a.example/p?x=1&utm_source=", Common.GenerateLink("https://a.example/p?x=1"));
        }
    }
}
