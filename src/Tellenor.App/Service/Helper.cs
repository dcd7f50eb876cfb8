using System.Collections.Generic;

namespace Tellenor.Service.Helper
{
    public static class Common
    {
        public static string AppLanguageLocale { get; set; } = "en";
    }

    public class MixpanelProperties
    {
        public Dictionary<string, object> MixPanelPropertiesDictionary { get; } = new Dictionary<string, object>
        {
            { "app_version", typeof(MixpanelProperties).Assembly.GetName().Version.ToString() },
            { "language", Common.AppLanguageLocale }
        };
    }
}
