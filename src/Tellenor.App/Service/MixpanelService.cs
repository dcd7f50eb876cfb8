using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Tellenor.Service.Contracts;

namespace Tellenor.Service
{
    public class MixpanelService : IMixpanelService
    {
        private readonly HttpClient _client = new HttpClient();
        private readonly string _token;
        private readonly ISentryService _sentryService;

        public MixpanelService(string token, ISentryService sentryService)
        {
            _token = token;
            _sentryService = sentryService;
        }

        public async void FireEvent(string eventName, string distinctId, Dictionary<string, object> properties)
        {
            try
            {
                properties["token"] = _token;
                properties["distinct_id"] = distinctId;
                string json = JsonConvert.SerializeObject(new[] { new { @event = eventName, properties } });
                var response = await _client.PostAsync("https://api.mixpanel.com/track", new StringContent(json, Encoding.UTF8, "application/json"));
                response.EnsureSuccessStatusCode();
            }
            catch (Exception ex)
            {
                _sentryService.LoggingException(ex);
            }
        }
    }
}
