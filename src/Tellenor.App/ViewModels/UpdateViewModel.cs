/*
 * Compares the server's latest version with this assembly's version and records the outcome in
 * AtomModel.UpdateType; a manual check that finds a newer version also opens its download link.
 */
using System;
using System.Threading.Tasks;
using Caliburn.Micro;
using Tellenor.App.Helper;
using Tellenor.Entity.Enums;
using Tellenor.Entity.Models;
using Tellenor.Service.Contracts;

namespace Tellenor.App.ViewModels
{
    public class UpdateViewModel : Screen
    {
        private readonly IDialerToServerService _dialerToServerService;

        public UpdateViewModel(IDialerToServerService dialerToServerService)
        {
            _dialerToServerService = dialerToServerService;
        }

        public async Task AutoUpdate(bool isManual)
        {
            try
            {
                var latest = (await _dialerToServerService.GetLatestVersion()).body;
                // Version compares numerically per component, so 1.10.0 is newer than 1.9.0; a
                // version string that does not parse throws and ends as Error.
                bool isNewer = new Version(latest.Version) > typeof(UpdateViewModel).Assembly.GetName().Version;
                AtomModel.UpdateType = isNewer ? UpdateType.Available : UpdateType.NoUpdate;
                if (isManual && isNewer)
                    BrowserHelper.OpenBrowser("", latest.DownloadLink, true);
            }
            catch (Exception)
            {
                AtomModel.UpdateType = UpdateType.Error;
            }
        }
    }
}
