/*
 * A view model whose two button handlers hand work elsewhere: login goes to the inherited
 * FusionAuthLogin flow, and account creation opens a page in the browser. The constructor passes
 * every dependency straight to the AuthenticationViewModel base, which holds the shared state.
 */
using Caliburn.Micro;
using Tellenor.App.Helper;
using Tellenor.App.Interfaces;
using Tellenor.Core.Interfaces;
using Tellenor.Service.Contracts;

namespace Tellenor.App.ViewModels
{
    public class AuthViewModel : AuthenticationViewModel
    {
        public AuthViewModel(IEventAggregator events, IDialerToServerService dialerToServerService,
            IAtomService atomService, ISentryService sentryService,
            IMixpanelService mixpanelService, UpdateViewModel updateViewModel, BackgroundWorker backgroundWorker,
            ISettingsProvider settingsProvider, IMigrationService migrationService, IFactory authFactory) : base(events,dialerToServerService,
            atomService, sentryService, mixpanelService,
            updateViewModel, backgroundWorker,
            settingsProvider, migrationService, authFactory)
        {
        }

        public void LoginButton()
        {
            FusionAuthLogin();
        }

        public void CreateAccountButton()
        {
            // The address goes through Common.GenerateLink before opening; the empty first
            // argument and true flag reach BrowserHelper unchanged.
            BrowserHelper.OpenBrowser("", Common.GenerateLink("https://vendor-site.example/pricing/"), true);
        }
    }
}
