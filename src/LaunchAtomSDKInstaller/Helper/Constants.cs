/*
 * Holds installer executable file names; the launcher combines one with its entry assembly's
 * folder.
 */
namespace Tellenor.LaunchAtomSDKInstaller.Helper
{
    internal class Constants
    {
        internal const string AtomSDKInstallerExeName = "AtomSDKInstaller.exe";
        internal const string TellenorInstallerExeName = "TellenorInstaller.exe";
    }
}
