using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NotificationCenter.Infrastructure.Handlers;
using Tellenor.Entity.Models;

namespace Tellenor.Service.Contracts
{
    public interface IMixpanelService
    {
        void FireEvent(string eventName, string distinctId, Dictionary<string, object> properties);
    }

    public interface ISentryService
    {
        void LoggingException(Exception exception);
    }

    public interface ICachingService
    {
        string GetContent(string path);
    }

    public interface IAtomService
    {
        Task<string> Connect(string location);

        void Cancel();

        Task Disconnect();
    }

    public interface IDialerToServerService
    {
        Task<ServerResponse<ReferAFriendBody>> GetReferAFrinedCountAndLink();

        Task<List<Notification>> GetNotifications(string locale);

        Task<ServerResponse<VersionBody>> GetLatestVersion();
    }

    public interface IMigrationService
    {
    }

    public interface IPortForwardingDetailsService
    {
    }

    public interface IDashboardNotificationsService
    {
    }
}
