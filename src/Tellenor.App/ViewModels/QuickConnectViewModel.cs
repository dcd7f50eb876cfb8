using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Tellenor.App.Models;
using Tellenor.App.Properties;
using Tellenor.Entity.Enums;
using Tellenor.Entity.Models;
using Tellenor.Service.Contracts;
using Tellenor.SpeedTest;
using Tellenor.SpeedTest.Enums;

namespace Tellenor.App.ViewModels
{
    public class QuickConnectViewModel : ConnectionStatus
    {
        private readonly IAtomService _atomService;
        private readonly ISentryService _sentryService;
        private readonly IEventAggregator _events;
        private readonly SpeedTester _speedTester = new SpeedTester("https://speedtest.provider.example/download", "https://speedtest.provider.example/upload");
        private bool _wasActivated;

        public QuickConnectViewModel(IDialerToServerService dialerToServerService, IAtomService atomService, ISentryService sentryService, IMixpanelService mixpanelService, IEventAggregator events, CountriesConnectViewModel countriesConnectViewModel, ConnectionStatusViewModel connectionStatusViewModel, UpdateViewModel updateViewModel, IPortForwardingDetailsService pfDetailsService, IDashboardNotificationsService dashboardNotifications)
        {
            _atomService = atomService;
            _sentryService = sentryService;
            _events = events;
            DisplayItemName = Resources.DashboardMenuText;
        }

        protected override void OnActivate()
        {
            AtomModel.ActiveTab = TabScreen.QuickConnect;
            if (_wasActivated)
                return;
            _wasActivated = true;
            Connect(true);
        }

        public void Connect(bool isAutoConnect)
        {
            if (!isAutoConnect || Common.UserSettings.AutoConnect)
                Connect((string)null);
        }

        public void ConnectRecent()
        {
            Connect(RecentlyConnected.Name);
        }

        public void Cancel()
        {
            _atomService.Cancel();
        }

        public async void Disconnect()
        {
            await _atomService.Disconnect();
            AtomModel.IsConnected = false;
            OnStaticPropertyChanged();
            await MeasureSpeed(SpeedMeasurementType.PostConnection);
        }

        private async void Connect(string location)
        {
            try
            {
                AtomModel.IsConnecting = true;
                OnStaticPropertyChanged();
                await MeasureSpeed(SpeedMeasurementType.PreConnection);
                string connected = await _atomService.Connect(location);
                AtomModel.IsConnecting = false;
                AtomModel.IsConnected = connected != null;
                if (connected != null)
                    RecentlyConnected = new Location { Name = connected };
                OnStaticPropertyChanged();
                if (connected != null)
                    await MeasureSpeed(SpeedMeasurementType.DuringConnection);
            }
            catch (Exception ex)
            {
                AtomModel.IsConnecting = false;
                OnStaticPropertyChanged();
                _sentryService.LoggingException(ex);
                await _events.PublishOnUIThreadAsync(new OnErrorMessage { IsError = true });
            }
        }

        private async Task MeasureSpeed(SpeedMeasurementType type)
        {
            if (!AtomModel.IsEnableNetworkAnalysis)
                return;
            var response = new OnSpeedMeasurementResponse { speedMeasurementType = type };
            SpeedMeasurementModel.IsDuringConnectionSpeedTestProcessStarted = type == SpeedMeasurementType.DuringConnection;
            try
            {
                response.speedMeasurementData = await _speedTester.Measure();
                if (type == SpeedMeasurementType.PreConnection)
                    SpeedMeasurementModel.PreConnectionSpeedMeasurementTime = DateTime.Now;
            }
            catch (Exception)
            {
                response.IsErrorOccuredDuringSpeedMeasurement = true;
            }
            SpeedMeasurementModel.IsDuringConnectionSpeedTestProcessStarted = false;
            await _events.PublishOnUIThreadAsync(response);
        }
    }
}
