using System;
using System.IO;
using Caliburn.Micro;
using Newtonsoft.Json;
using Tellenor.App.Models;
using Tellenor.Entity.Models;

namespace Tellenor.App
{
    public static class Common
    {
        private static readonly string SettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tellenor", "settings.json");
        private static UserSettings _userSettings;

        public static bool IsInitiatedByUser { get; set; } = true;

        public static UserSettings UserSettings => _userSettings ??= File.Exists(SettingsPath)
            ? JsonConvert.DeserializeObject<UserSettings>(File.ReadAllText(SettingsPath))
            : new UserSettings();

        public static void SaveSettings(bool notify)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath));
            File.WriteAllText(SettingsPath, JsonConvert.SerializeObject(UserSettings));
            if (notify)
                IoC.Get<IEventAggregator>().PublishOnUIThread(new OnSettingsUpdates());
        }

        public static string GenerateLink(string url)
        {
            return url + (url.Contains("?") ? "&" : "?") + "utm_source=desktop_app&utm_medium=windows";
        }

        public static string GetReferAFriendLink()
        {
            return AtomModel.Profile?.body?.ReferralLink;
        }

        public static class CachedFiles
        {
            public static string GetLocalizedFilename(string name, string locale)
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CachedFiles");
                string path = Path.Combine(folder, $"{name}-{locale}.html");
                return File.Exists(path) ? path : Path.Combine(folder, $"{name}-en.html");
            }
        }
    }
}
