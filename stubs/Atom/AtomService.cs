// Stand-in for the VPN SDK, which is not part of this project: it makes no tunnel, it only waits a
// moment and reports the location it "connected" to, or null when Cancel came first.
using System.Threading;
using System.Threading.Tasks;
using Tellenor.Service.Contracts;

namespace Tellenor.Service
{
    public class AtomService : IAtomService
    {
        private CancellationTokenSource _connecting;

        public async Task<string> Connect(string location)
        {
            _connecting = new CancellationTokenSource();
            try
            {
                await Task.Delay(500, _connecting.Token);
            }
            catch (TaskCanceledException)
            {
                return null;
            }
            return location ?? "Fastest location";
        }

        public void Cancel()
        {
            _connecting?.Cancel();
        }

        public Task Disconnect()
        {
            return Task.CompletedTask;
        }
    }
}
