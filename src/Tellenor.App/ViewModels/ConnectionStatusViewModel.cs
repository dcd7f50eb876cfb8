using Tellenor.App.Models;

namespace Tellenor.App.ViewModels
{
    public class ConnectionStatusViewModel : ConnectionStatus
    {
    }
}
