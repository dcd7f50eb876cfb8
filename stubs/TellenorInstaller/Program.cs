// Stand-in for the product's installer, which is not part of this project: it installs nothing,
// says so and exits with the code in TELLENOR_INSTALLER_EXIT_CODE (0 when unset).
using System;

static class Program
{
    static int Main()
    {
        Console.WriteLine("TellenorInstaller stand-in: nothing is installed.");
        return int.Parse(Environment.GetEnvironmentVariable("TELLENOR_INSTALLER_EXIT_CODE") ?? "0");
    }
}
