/*
 * Adds a connect-button handler and a fast-connect action on top of the shared quick-connect view
 * model. Each one picks among the base Connect, ConnectRecent, Cancel and Disconnect operations by
 * reading the static ConnectionStatus flags. The constructor only forwards its services to the
 * base class.
 */
using System.Windows;
using System.Windows.Threading;
using Tellenor.App.UserControls;
using Tellenor.Entity.Models;
using Tellenor.App.Models;
using Tellenor.Service.Contracts;
using Caliburn.Micro;
using Sentry;
using Tellenor.Entity.Enums;
using Tellenor.App.Properties;
namespace Tellenor.App.ViewModels
{
    public class TellenorQuickConnectViewModel : QuickConnectViewModel
    {
        public TellenorQuickConnectViewModel(IDialerToServerService dialerToServerService, IAtomService atomService, ISentryService sentryService, IMixpanelService mixpanelService, IEventAggregator events, CountriesConnectViewModel countriesConnectViewModel, ConnectionStatusViewModel connectionStatusViewModel, UpdateViewModel updateViewModel, IPortForwardingDetailsService pfDetailsService, IDashboardNotificationsService dashboardNotifications) : base(dialerToServerService, atomService, sentryService, mixpanelService, events, countriesConnectViewModel, connectionStatusViewModel, updateViewModel, pfDetailsService, dashboardNotifications)
        {
        }
        /// <summary>
        /// Acts as a toggle. When disconnected it starts a connection, while connecting it cancels,
        /// and in any other state it disconnects. For example, a press while IsConnecting is true
        /// calls Cancel rather than Disconnect.
        /// </summary>
        public void ConnectButton()
        {
            if (Models.ConnectionStatus.IsDisconnected)
            {
                // A recent server is reused only when one exists and has a non-empty Name;
                // otherwise a fresh Connect(false) is made.
                if (Models.ConnectionStatus.RecentlyConnected != null && !string.IsNullOrEmpty(Models.ConnectionStatus.RecentlyConnected.Name))
                    ConnectRecent();
                else
                    Connect(false);
            }
            else if (Models.ConnectionStatus.IsConnecting)
            {
                Cancel();
            }
            else
            {
                Disconnect();
            }
        }
        /// <summary>
        /// Does nothing unless disconnected, so it never cancels or drops an existing connection.
        /// </summary>
        public void FastConnection()
        {
            if (Models.ConnectionStatus.IsDisconnected)
                Connect(false);
        }
    }
}
