// Replacement for the two MahApps.Metro enums the flyouts use (the library is not served by NuGet).
namespace MahApps.Metro.Controls
{
    public enum Position { Bottom }

    public enum FlyoutTheme { Dark, Light }
}
