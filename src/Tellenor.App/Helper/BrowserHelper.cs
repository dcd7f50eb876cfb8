using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Tellenor.App.Helper
{
    public static class BrowserHelper
    {
        public static readonly DependencyProperty HtmlProperty = DependencyProperty.RegisterAttached("Html", typeof(string), typeof(BrowserHelper),
            new PropertyMetadata((d, e) => ((WebBrowser)d).NavigateToString(string.IsNullOrEmpty((string)e.NewValue) ? " " : (string)e.NewValue)));

        public static string GetHtml(DependencyObject d) => (string)d.GetValue(HtmlProperty);

        public static void SetHtml(DependencyObject d, string value) => d.SetValue(HtmlProperty, value);

        public static void OpenBrowser(string browser, string url, bool newWindow)
        {
            if (string.IsNullOrEmpty(browser))
                Process.Start(url);
            else
                Process.Start(browser, url);
        }
    }
}
