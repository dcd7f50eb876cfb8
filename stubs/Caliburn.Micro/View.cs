// Replacement for Caliburn.Micro's view location and binding: XViewModel gets XView, its
// DataContext is the model, a button click calls the model's method named like the button, and the
// Model attached property shows a child model's view in a ContentControl.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace Caliburn.Micro
{
    public static class View
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View),
            new PropertyMetadata((d, e) => ((ContentControl)d).Content = e.NewValue == null ? null : Bind(e.NewValue)));

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);

        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);

        public static FrameworkElement Bind(object model)
        {
            var modelType = model.GetType();
            var view = (FrameworkElement)System.Activator.CreateInstance(modelType.Assembly.GetType(modelType.FullName.Replace("ViewModel", "View")));
            ((IComponentConnector)view).InitializeComponent();
            view.DataContext = model;
            view.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((sender, e) =>
            {
                var control = (FrameworkElement)e.OriginalSource;
                var method = modelType.GetMethod(control.Name);
                if (method == null)
                    return;
                method.Invoke(model, method.GetParameters().Length == 1 ? new[] { control.DataContext } : null);
                e.Handled = true;
            }));
            if (model is Screen screen)
                view.Loaded += (sender, e) => screen.OnViewLoaded(view);
            return view;
        }
    }
}
