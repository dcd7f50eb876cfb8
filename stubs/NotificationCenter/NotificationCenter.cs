// Replacement for the NotificationCenter library (not served by NuGet): a notification, its view
// model, and the handler that lists the notifications shown.
namespace NotificationCenter.Infrastructure.Handlers
{
    public interface INotificationUIHandler
    {
        void ShowNotification(Notification notification);
    }

    public class Notification
    {
        public string Id { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }
    }
}

namespace NotificationCenter.Controls.ViewModels
{
    using System.Collections.ObjectModel;
    using NotificationCenter.Infrastructure.Handlers;

    public class NotificationViewModel
    {
        public Notification Notification { get; set; }
    }

    public class DummyViewModel : INotificationUIHandler
    {
        public string Locale { get; set; }

        public ObservableCollection<NotificationViewModel> Notifications { get; } = new ObservableCollection<NotificationViewModel>();

        public void ShowNotification(Notification notification)
        {
            Notifications.Add(new NotificationViewModel { Notification = notification });
        }
    }
}
