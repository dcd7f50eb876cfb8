/*
 * Three-button dialog that starts with the account-expired wording; callers may replace the public
 * texts before showing it. Each button records which one was pressed in MessageBoxResponse and
 * then closes the dialog. Only the primary button closes with a dialog result of true.
 */
#nullable enable
using Caliburn.Micro;
using Tellenor.App.Models;
using Tellenor.App.Properties;

namespace Tellenor.App.ViewModels;

public class MessageBoxViewModel : Screen
{
  public string PrimaryButtonText { get; set; }

  public string SecondaryButtonText { get; set; }

  public string TertiaryButtonText { get; set; }

  public string Title { get; set; }

  public string Message { get; set; }

  /// <summary>
  /// Null until a button is pressed. It tells secondary from tertiary, since both close with false.
  /// </summary>
  public MessageBoxResponse? MessageBoxResponse { get; internal set; }

  public MessageBoxViewModel()
  {
    this.Title = Resources.AccountExpired;
    this.Message = Resources.AccountExpiredMessage;
    this.PrimaryButtonText = Resources.RenewNow;
    this.SecondaryButtonText = Resources.SwitchAccount;
    this.TertiaryButtonText = Resources.NotNow;
  }

  public void PrimaryButton()
  {
    this.MessageBoxResponse = Tellenor.App.Models.MessageBoxResponse.Primary;
    this.TryClose(true);
  }

  public void SecondaryButton()
  {
    this.MessageBoxResponse = Tellenor.App.Models.MessageBoxResponse.Secondary;
    this.TryClose(false);
  }

  public void TertiaryButton()
  {
    this.MessageBoxResponse = Tellenor.App.Models.MessageBoxResponse.Tertiary;
    this.TryClose(false);
  }
}
