/*
 * Backs the member-links tab, which offers a check-for-updates command. On activation it marks
 * this tab as active in AtomModel and publishes a message that clears any shown error. The command
 * refuses to run while AtomModel reports a connection. Otherwise it raises IsLoading around the
 * shared UpdateViewModel's AutoUpdate call, then shows a message when AtomModel.UpdateType ends up
 * as Error.
 */
using System;
using System.Windows;
using Caliburn.Micro;
using MahApps.Metro.Controls;
using Tellenor.App.Models;
using Tellenor.App.Properties;
using Tellenor.App.UserControls;
using Tellenor.Entity.Enums;
using Tellenor.Entity.Models;
using Tellenor.Service.Contracts;

namespace Tellenor.App.ViewModels
{
    public class MemberLinksViewModel : Models.ConnectionStatus
    {
        #region Variable

        private IEventAggregator _events;
        private ISentryService _sentryService;
        private UpdateViewModel _updateViewModel;
        private bool _isLoading;
        #endregion

        #region Constructor

        //Constructor 
        public MemberLinksViewModel(IAtomService atomService,
            IEventAggregator events, ISentryService sentryService, UpdateViewModel updateViewModel)
        {
            _sentryService = sentryService;
            // DisplayName holds a pack URI to a menu icon image rather than a text caption.
            DisplayName = "/Tellenor.Common;component/assets/hamburger/ic_menu_user.png";
            _events = events;
            _updateViewModel = updateViewModel;
        }
        #endregion

        #region Method

        /// <summary>
        /// Runs when the screen is activated. Because the method is async void, every exception is
        /// caught inside so none escapes to the caller.
        /// </summary>
        protected override async void OnActivate()
        {
            try
            {

                AtomModel.ActiveTab = TabScreen.MemberLinkScreen;


                // Publishing IsError = false on the UI thread tells subscribers to clear any error
                // message left from an earlier screen.
                await _events.PublishOnUIThreadAsync(new OnErrorMessage { IsError = false });


            }
            catch (Exception) { }
        }

        #endregion

        #region Properties

        public bool IsLoading
        {
            get => _isLoading;
            // Raises the change notification on every set, even when the value is unchanged, so
            // bound busy indicators always refresh.
            set
            {
                _isLoading = value;
                NotifyOfPropertyChange(() => IsLoading);
            }
        }

        #endregion

        #region Command

        public async void CheckForUpdates()
        {
            // No update check is started while connected; the user is told to disconnect the VPN
            // first.
            if (AtomModel.IsConnected)
            {
                MessageBoxExtended.Show(Resources.CheckForUpdateDisconnectVPN,
               Resources.Warning, MessageBoxButton.OK, Resources.TellenorAlert, okButtonContent: Resources.OK);

            }
            else
            {
                IsLoading = true;
                await _updateViewModel.AutoUpdate(true);
                IsLoading = false;

                // UpdateType is read only after AutoUpdate has completed, so the not-available
                // message reflects the result of this check.
                if (AtomModel.UpdateType == UpdateType.Error)
                {

                    MessageBoxExtended.Show(Resources.InstallNotAvailableMessage,
               Resources.InstallNotAvailableHeading, MessageBoxButton.OK, Resources.TellenorAlert, okButtonContent: Resources.OK);
                }


            }
        }

        #endregion
    }
}
