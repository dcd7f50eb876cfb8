// Replacement for Caliburn.Micro's window manager: wraps a model's view in a Window, applies the
// settings by property name, activates the model and shows the window.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);

        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        /// <summary>
        /// The context argument is unused in this stub; Caliburn.Micro uses it to choose among
        /// several views of one model.
        /// </summary>
        public bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CreateWindow(rootModel, settings, true).ShowDialog();
        }

        public void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, settings, false).Show();
        }

        private static Window CreateWindow(object rootModel, IDictionary<string, object> settings, bool isDialog)
        {
            var window = new Window { Content = View.Bind(rootModel), SizeToContent = SizeToContent.WidthAndHeight, Title = (rootModel as Screen)?.DisplayName ?? "" };
            foreach (var setting in settings ?? new Dictionary<string, object>())
            {
                var property = typeof(Window).GetProperty(setting.Key);
                var value = property.PropertyType.IsInstanceOfType(setting.Value) ? setting.Value : Convert.ChangeType(setting.Value, property.PropertyType);
                property.SetValue(window, value);
            }
            if (rootModel is Screen screen)
            {
                screen.CloseView = result =>
                {
                    if (isDialog && result.HasValue)
                        window.DialogResult = result;
                    else
                        window.Close();
                };
                screen.Activate();
            }
            return window;
        }
    }
}
