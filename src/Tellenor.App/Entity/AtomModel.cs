using System;
using Tellenor.Entity.Enums;

namespace Tellenor.Entity.Models
{
    public static class AtomModel
    {
        public static bool IsConnected { get; set; }

        public static bool IsConnecting { get; set; }

        public static bool IsIksEnable { get; set; }

        public static bool IsEnableNetworkAnalysis { get; set; } = true;

        public static string HostingID { get; set; }

        public static TabScreen ActiveTab { get; set; }

        public static ServerResponse<ProfileBody> Profile { get; set; }

        public static UpdateType UpdateType { get; set; }
    }

    public static class SpeedMeasurementModel
    {
        public static bool IsDuringConnectionSpeedTestProcessStarted { get; set; }

        public static DateTime PreConnectionSpeedMeasurementTime { get; set; }
    }
}
