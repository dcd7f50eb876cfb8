using Tellenor.App.Models;
using Tellenor.App.Properties;

namespace Tellenor.App.ViewModels
{
    public class CountriesConnectViewModel : ConnectionStatus
    {
        private bool _isPhysicalServers;
        private bool _isStreamingServers;

        public CountriesConnectViewModel()
        {
            DisplayItemName = Resources.CountriesMenuText;
            _isPhysicalServers = Common.UserSettings.PhysicalServer;
            _isStreamingServers = Common.UserSettings.StreamingServer;
        }

        public bool IsPhysicalServers
        {
            get => _isPhysicalServers;
            set
            {
                _isPhysicalServers = value;
                NotifyOfPropertyChange(() => IsPhysicalServers);
            }
        }

        public bool IsStreamingServers
        {
            get => _isStreamingServers;
            set
            {
                _isStreamingServers = value;
                NotifyOfPropertyChange(() => IsStreamingServers);
            }
        }
    }
}
