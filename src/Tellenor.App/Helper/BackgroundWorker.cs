using System;
using Caliburn.Micro;
using Tellenor.App.ViewModels;
using Tellenor.Service.Contracts;

namespace Tellenor.App.Helper
{
    public class BackgroundWorker
    {
        private readonly IDialerToServerService _dialerToServerService;
        private readonly NotificationsViewModel _notificationsViewModel;

        public BackgroundWorker(IDialerToServerService dialerToServerService, NotificationsViewModel notificationsViewModel)
        {
            _dialerToServerService = dialerToServerService;
            _notificationsViewModel = notificationsViewModel;
        }

        public async void Start()
        {
            try
            {
                var notifications = await _dialerToServerService.GetNotifications(_notificationsViewModel.NotificationCenterView.Locale);
                foreach (var notification in notifications)
                    Execute.OnUIThread(() => _notificationsViewModel.NotificationUIHandler.ShowNotification(notification));
                _notificationsViewModel.UnreadNotificationCount = notifications.Count;
            }
            catch (Exception)
            {
            }
        }
    }
}
