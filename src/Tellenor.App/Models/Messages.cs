using System;
using Tellenor.SpeedTest;
using Tellenor.SpeedTest.Enums;

namespace Tellenor.App.Models
{
    public class OnSettingsUpdates
    {
    }

    public class OnLoginAttemptMessage
    {
        public bool ShowProtocol { get; set; }

        public bool ShowSplitTunneling { get; set; }

        public bool ShowSettings { get; set; }
    }

    public class NavigateToRequest
    {
        public Type ViewModelType { get; set; }
    }

    public enum AddonType { dedicated_ip, purekeep }

    public class OnPurchaseAddon
    {
        public AddonType AddonType { get; set; }
    }

    public class OnErrorMessage
    {
        public bool IsError { get; set; }
    }

    public enum MessageBoxResponse { Primary, Secondary, Tertiary }

    public class OnSpeedMeasurementResponse
    {
        public SpeedMeasurementType speedMeasurementType { get; set; }

        public SpeedMeasurementData speedMeasurementData { get; set; }

        public bool? IsErrorOccuredDuringSpeedMeasurement { get; set; }
    }
}
