namespace Tellenor.Service
{
    public static class MixpanelEvents
    {
        public const string app_click_addon = "app_click_addon";
        public const string app_click_addon_details = "app_click_addon_details";
        public const string app_view_refer_a_friend = "app_view_refer_a_friend";
        public const string app_click_refer_a_friend = "app_click_refer_a_friend";
        public const string app_view_notification_center = "app_view_notification_center";
        public const string app_view_notification = "app_view_notification";
    }
}
