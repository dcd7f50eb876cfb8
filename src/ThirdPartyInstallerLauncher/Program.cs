/*
 * Runs the installer executable found beside the entry assembly and polls every second until it
 * exits. Its exit code is handed back as this process's exit code, and any failure to start it or
 * wait for it yields -1.
 */
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System;
using System.IO;
using Tellenor.LaunchAtomSDKInstaller.Helper;

namespace Tellenor.ThirdPartyInstallerLauncher
{
    static class Program
    {
        /// <summary>
        /// Result blocks the synchronous entry point until polling completes.
        /// </summary>
        static int Main() => new DependenciesInstaller().InstallDependencies().Result;
    }

    public class DependenciesInstaller
    {

        public async Task<int> InstallDependencies()
        {
           return await InatallTellenor();
        }


        private async Task<int> InatallTellenor()
        {
            try
            {
                var startInfo = new ProcessStartInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), Constants.TellenorInstallerExeName));

                using Process process = Process.Start(startInfo);
                // Task.Delay waits between checks without blocking a thread.
                while (!process.HasExited)
                {
                    await Task.Delay(1000);
                }
                return process.ExitCode;
            }
            catch (Exception)
            {
                //ignored
            }

            return -1;
        }
    }
}
