// Replacement for Caliburn.Micro's Execute: runs an action on the UI thread captured at start-up,
// or directly when there is none.
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public static class Execute
    {
        private static Dispatcher _dispatcher;

        public static void InitializeWithDispatcher()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
        }

        public static void OnUIThread(System.Action action)
        {
            if (_dispatcher == null || _dispatcher.CheckAccess())
                action();
            else
                _dispatcher.Invoke(DispatcherPriority.Normal, action);
        }
    }
}
