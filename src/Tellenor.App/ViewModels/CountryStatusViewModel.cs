/*
 * Adds nothing to ConnectionStatus, reusing that model unchanged as a view model type.
 */
using Tellenor.App.Models;

namespace Tellenor.App.ViewModels
{
    public class CountryStatusViewModel : ConnectionStatus
    {
        public CountryStatusViewModel()
        {
        }
    }
}
