using System;
using Caliburn.Micro;
using Tellenor.App.Helper;
using Tellenor.App.Interfaces;
using Tellenor.App.Models;
using Tellenor.Core.Interfaces;
using Tellenor.Entity.Models;
using Tellenor.Service.Contracts;

namespace Tellenor.App.ViewModels
{
    public class AuthenticationViewModel : Screen
    {
        private readonly IEventAggregator _events;
        private readonly ISentryService _sentryService;
        private readonly BackgroundWorker _backgroundWorker;
        private readonly IFactory _authFactory;

        public AuthenticationViewModel(IEventAggregator events, IDialerToServerService dialerToServerService,
            IAtomService atomService, ISentryService sentryService,
            IMixpanelService mixpanelService, UpdateViewModel updateViewModel, BackgroundWorker backgroundWorker,
            ISettingsProvider settingsProvider, IMigrationService migrationService, IFactory authFactory)
        {
            _events = events;
            _sentryService = sentryService;
            _backgroundWorker = backgroundWorker;
            _authFactory = authFactory;
        }

        protected async void FusionAuthLogin()
        {
            try
            {
                AtomModel.Profile = await _authFactory.Login();
                AtomModel.HostingID = AtomModel.Profile.body.HostingId;
                if (AtomModel.Profile.body.IsExpired)
                {
                    var messageBox = new MessageBoxViewModel();
                    IoC.Get<IWindowManager>().ShowDialog(messageBox);
                    if (messageBox.MessageBoxResponse == MessageBoxResponse.Primary)
                        BrowserHelper.OpenBrowser("", Common.GenerateLink("https://vendor-site.example/renew/"), true);
                    if (messageBox.MessageBoxResponse != MessageBoxResponse.Tertiary)
                    {
                        AtomModel.Profile = null;
                        AtomModel.HostingID = null;
                        return;
                    }
                }
                _backgroundWorker.Start();
                await _events.PublishOnUIThreadAsync(new NavigateToRequest { ViewModelType = typeof(QuickConnectViewModel) });
            }
            catch (Exception ex)
            {
                _sentryService.LoggingException(ex);
            }
        }
    }
}
