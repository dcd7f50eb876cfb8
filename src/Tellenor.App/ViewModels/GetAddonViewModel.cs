/*
 * Dialog view model whose EnableCloseButton setter raises change notification on every set, even
 * for the same value. Cancel closes the dialog.
 */
#nullable enable
using System.Linq.Expressions;
using Caliburn.Micro;

namespace Tellenor.App.ViewModels;

public class GetAddonViewModel : Screen
{
  private bool _enableCloseButton;

  public bool EnableCloseButton
  {
    get => this._enableCloseButton;
    set
    {
      this._enableCloseButton = value;
      this.NotifyOfPropertyChange(() => this.EnableCloseButton);
    }
  }

  public GetAddonViewModel()
  {
  }

  public void Cancel() => this.TryClose();
}
