// Replacement for Caliburn.Micro's Screen: activation, view-loaded hook and closing the window that
// the WindowManager opened for it.
using System;

namespace Caliburn.Micro
{
    public class Screen : PropertyChangedBase
    {
        internal Action<bool?> CloseView;

        public string DisplayName { get; set; }

        public bool IsActive { get; private set; }

        public void Activate()
        {
            IsActive = true;
            OnActivate();
        }

        protected virtual void OnActivate()
        {
        }

        protected internal virtual void OnViewLoaded(object view)
        {
        }

        public void TryClose(bool? dialogResult = null)
        {
            CloseView?.Invoke(dialogResult);
        }
    }
}
