namespace Tellenor.Entity.Models
{
    public class ServerResponse<T>
    {
        public T body { get; set; }
    }

    public class ProfileBody
    {
        public string ReferralLink { get; set; }

        public string HostingId { get; set; }

        public bool IsExpired { get; set; }

        public bool IsDedicatedIpSubscribed { get; set; }

        public int PortForwardingStatus { get; set; }
    }

    public class ReferAFriendBody
    {
        public string ReferalLink { get; set; }
    }

    public class VersionBody
    {
        public string Version { get; set; }

        public string DownloadLink { get; set; }
    }

    public class Location
    {
        public string Name { get; set; }
    }
}
