using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NotificationCenter.Infrastructure.Handlers;
using Tellenor.Entity.Models;
using Tellenor.Service.Contracts;

namespace Tellenor.Service
{
    public class DialerToServerService : IDialerToServerService
    {
        private readonly HttpClient _client;

        public DialerToServerService(string baseAddress)
        {
            _client = new HttpClient { BaseAddress = new Uri(baseAddress) };
        }

        public Task<ServerResponse<ReferAFriendBody>> GetReferAFrinedCountAndLink()
        {
            return Get<ServerResponse<ReferAFriendBody>>("refer-a-friend?hostingId=" + Uri.EscapeDataString(AtomModel.HostingID ?? ""));
        }

        public Task<List<Notification>> GetNotifications(string locale)
        {
            return Get<List<Notification>>("notifications?locale=" + Uri.EscapeDataString(locale ?? ""));
        }

        public Task<ServerResponse<VersionBody>> GetLatestVersion()
        {
            return Get<ServerResponse<VersionBody>>("version");
        }

        private async Task<T> Get<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(await _client.GetStringAsync(path));
        }
    }
}
