using System.Configuration;

namespace Tellenor.App.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        [DefaultSettingValue("en-US")]
        public string AppLanguage
        {
            get => (string)this[nameof(AppLanguage)];
            set => this[nameof(AppLanguage)] = value;
        }
    }
}
