using System;
using System.ComponentModel;
using Caliburn.Micro;
using Tellenor.Entity.Models;

namespace Tellenor.App.Models
{
    public class ConnectionStatus : Screen
    {
        private bool _isDisplaySpeedMeasurmentLoader;
        private string _downloadSpeedInMBs;
        private string _uploadSpeedInMBs;
        private object _displayImage;
        private string _displayItemName;
        private int _unreadNotificationCount;

        public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

        public static bool IsConnecting => AtomModel.IsConnecting;

        public static bool IsDisconnected => !AtomModel.IsConnected && !AtomModel.IsConnecting;

        public static bool IsDedicated { get; set; }

        public static bool IsDedicatedSubscribed => AtomModel.Profile?.body?.IsDedicatedIpSubscribed == true;

        public static Location RecentlyConnected { get; set; }

        protected static void OnStaticPropertyChanged()
        {
            StaticPropertyChanged?.Invoke(null, new PropertyChangedEventArgs(string.Empty));
        }

        public int PortForwardingDetailsStatus => AtomModel.Profile?.body?.PortForwardingStatus ?? 0;

        public bool IsDisplaySpeedMeasurmentLoader
        {
            get => _isDisplaySpeedMeasurmentLoader;
            set
            {
                _isDisplaySpeedMeasurmentLoader = value;
                NotifyOfPropertyChange(() => IsDisplaySpeedMeasurmentLoader);
            }
        }

        public string DownloadSpeedInMBs
        {
            get => _downloadSpeedInMBs;
            set
            {
                _downloadSpeedInMBs = value;
                NotifyOfPropertyChange(() => DownloadSpeedInMBs);
            }
        }

        public string UploadSpeedInMBs
        {
            get => _uploadSpeedInMBs;
            set
            {
                _uploadSpeedInMBs = value;
                NotifyOfPropertyChange(() => UploadSpeedInMBs);
            }
        }

        public object DisplayImage
        {
            get => _displayImage;
            set
            {
                _displayImage = value;
                NotifyOfPropertyChange(() => DisplayImage);
            }
        }

        public string DisplayItemName
        {
            get => _displayItemName;
            set
            {
                _displayItemName = value;
                NotifyOfPropertyChange(() => DisplayItemName);
            }
        }

        public int UnreadNotificationCount
        {
            get => _unreadNotificationCount;
            set
            {
                _unreadNotificationCount = value;
                NotifyOfPropertyChange(() => UnreadNotificationCount);
            }
        }

        public void SetDefaultValueOfDownloadAndUploadSpeed()
        {
            DownloadSpeedInMBs = "-";
            UploadSpeedInMBs = "-";
        }
    }
}
