using System;

namespace Tellenor.App.Models
{
    public class UserSettings
    {
        public bool IsIksEnable { get; set; }

        public bool AutoConnect { get; set; }

        public bool PhysicalServer { get; set; }

        public bool StreamingServer { get; set; }

        public double PreConnectionBaseSpeedOfUser { get; set; }

        public DateTime PreConnectionSpeedMeasurementTime { get; set; }
    }

    public class LanguageModel
    {
        public string Name { get; set; }

        public string Code { get; set; }
    }
}
