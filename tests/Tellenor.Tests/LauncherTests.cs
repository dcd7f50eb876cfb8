using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tellenor.Tests
{
    public class LauncherTests
    {
        private static int RunLauncher(string folder, string exitCode)
        {
            var startInfo = new ProcessStartInfo("mono", Path.Combine(folder, "ThirdPartyInstallerLauncher.exe")) { UseShellExecute = false };
            startInfo.EnvironmentVariables["TELLENOR_INSTALLER_EXIT_CODE"] = exitCode;
            var process = Process.Start(startInfo);
            process.WaitForExit();
            return process.ExitCode;
        }

        [Fact]
        public void ReturnsTheInstallersExitCodeOr255WhenItIsMissing()
        {
            string built = System.AppDomain.CurrentDomain.BaseDirectory;
            Assert.Equal(3, RunLauncher(built, "3"));

            // A random temp folder holds only the launcher, so the installer beside it is absent.
            string alone = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(alone);
            File.Copy(Path.Combine(built, "ThirdPartyInstallerLauncher.exe"), Path.Combine(alone, "ThirdPartyInstallerLauncher.exe"));
            Assert.Equal(255, RunLauncher(alone, "3"));
        }
    }
}
