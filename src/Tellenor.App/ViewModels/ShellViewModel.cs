/*
 * Hosts the main window's content as a single active screen, starting at the sign-in screen and
 * swapped by commands from the view or by messages from the event aggregator. Navigation picks
 * among the injected ConnectionStatus screens, a login attempt shows settings, and error messages
 * set the error flag. Add-on purchase messages open a web page and then a modal dialog. ActiveItem
 * is the shared state, and IsSignedIn is true whenever anything but the sign-in screen is shown.
 */
using System.Linq;
using Caliburn.Micro;
using Tellenor.App.Helper;
using Tellenor.App.Models;

namespace Tellenor.App.ViewModels
{
    public class ShellViewModel : Screen, IHandle<NavigateToRequest>, IHandle<OnLoginAttemptMessage>, IHandle<OnErrorMessage>, IHandle<OnPurchaseAddon>
    {
        private readonly IWindowManager _windowManager;
        private readonly PasswordManagerAddOnViewModel _passwordManagerAddOnViewModel;
        private readonly GetAddonViewModel _getAddonViewModel;
        private object _activeItem;
        private bool _isError;
        private bool _isFlyoutOpen;

        public ShellViewModel(IEventAggregator events, IWindowManager windowManager, AuthViewModel authViewModel, FlyoutConnectionDetailsViewModel flyout,
            PasswordManagerAddOnViewModel passwordManagerAddOnViewModel, GetAddonViewModel getAddonViewModel, params ConnectionStatus[] items)
        {
            DisplayName = App.AppName;
            _windowManager = windowManager;
            _passwordManagerAddOnViewModel = passwordManagerAddOnViewModel;
            _getAddonViewModel = getAddonViewModel;
            Flyout = flyout;
            Items = items;
            ActiveItem = authViewModel;
            // Subscribing last means no message can reach the handlers before Items and ActiveItem
            // are set.
            events.Subscribe(this);
        }

        public ConnectionStatus[] Items { get; }

        public FlyoutConnectionDetailsViewModel Flyout { get; }

        public bool IsSignedIn => !(ActiveItem is AuthViewModel);

        public object ActiveItem
        {
            get => _activeItem;
            set
            {
                // Only a Screen value is activated; any other object is stored and notified
                // without activation.
                _activeItem = value;
                (value as Screen)?.Activate();
                NotifyOfPropertyChange(() => ActiveItem);
                NotifyOfPropertyChange(() => IsSignedIn);
            }
        }

        public bool IsError
        {
            get => _isError;
            set
            {
                _isError = value;
                NotifyOfPropertyChange(() => IsError);
            }
        }

        public bool IsFlyoutOpen
        {
            get => _isFlyoutOpen;
            set
            {
                _isFlyoutOpen = value;
                NotifyOfPropertyChange(() => IsFlyoutOpen);
            }
        }

        public void ShowItem(ConnectionStatus item)
        {
            ActiveItem = item;
        }

        public void OpenConnectionDetails()
        {
            // The flyout model is activated on each opening and left alone on closing.
            IsFlyoutOpen = !IsFlyoutOpen;
            if (IsFlyoutOpen)
                Flyout.Activate();
        }

        public void ShowPasswordManagerAddOn()
        {
            _windowManager.ShowDialog(_passwordManagerAddOnViewModel);
        }

        public void Handle(NavigateToRequest message)
        {
            // First throws InvalidOperationException when no item is an instance of the requested
            // type; a base type selects the first item deriving from it.
            ActiveItem = Items.First(message.ViewModelType.IsInstanceOfType);
        }

        public void Handle(OnLoginAttemptMessage message)
        {
            // The message's content is not read; any login attempt shows the first
            // SettingsViewModel in Items.
            ActiveItem = Items.OfType<SettingsViewModel>().First();
        }

        public void Handle(OnErrorMessage message)
        {
            IsError = message.IsError;
        }

        public void Handle(OnPurchaseAddon message)
        {
            // Only dedicated_ip maps to the dedicated-IP page; every other add-on type gets the
            // password-manager page.
            string url = message.AddonType == AddonType.dedicated_ip ? "https://www.provider.example/dedicated-ip/" : "https://www.provider.example/password-manager/";
            BrowserHelper.OpenBrowser("", Common.GenerateLink(url), true);
            // The close button is enabled before the dialog is shown modally after the browser
            // request.
            _getAddonViewModel.EnableCloseButton = true;
            _windowManager.ShowDialog(_getAddonViewModel);
        }
    }
}
