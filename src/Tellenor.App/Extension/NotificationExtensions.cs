using System.Collections.Generic;
using NotificationCenter.Infrastructure.Handlers;
using Tellenor.Service.Helper;

namespace Tellenor.App.Extension
{
    public static class NotificationExtensions
    {
        public static Dictionary<string, object> GetMixpanelPropertiesForNotification(this Notification notification)
        {
            var properties = new MixpanelProperties().MixPanelPropertiesDictionary;
            properties.Add("notification_id", notification.Id);
            properties.Add("notification_title", notification.Title);
            return properties;
        }
    }
}
