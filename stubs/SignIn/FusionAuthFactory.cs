// Stand-in for the FusionAuth sign-in service, which is not part of this project: it signs in a
// local account with no referral link, no expiry and no dedicated IP.
using System;
using System.Threading.Tasks;
using Tellenor.Core.Interfaces;
using Tellenor.Entity.Models;

namespace Tellenor.Core
{
    public class FusionAuthFactory : IFactory
    {
        public Task<ServerResponse<ProfileBody>> Login()
        {
            return Task.FromResult(new ServerResponse<ProfileBody> { body = new ProfileBody { HostingId = Environment.UserName } });
        }
    }
}
