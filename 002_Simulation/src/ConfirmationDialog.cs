using System;
using Framework.Tick;
using Svelto.IoC;

/// <summary>
/// Holds at most one confirmation request and shows it on the next tick after Activate.
/// </summary>
internal sealed class ConfirmationDialog : ITickable
{
  private string _message;
  private Action<bool> _onAnswer;
  private DialogState _state;
  private bool _active;
  private ErrorDialogService _dialogPresenter;

  [Inject]
  public ErrorDialogService DialogPresenter
  {
    private get
    {
      return this._dialogPresenter;
    }
    set
    {
      this._dialogPresenter = value;
    }
  }

  public void Activate()
  {
    this._active = true;
  }

  public void Show(string message, Action<bool> onAnswer)
  {
    // A request made while another is pending or shown is dropped silently, and its callback is
    // never called.
    if (this._state == DialogState.Idle)
    {
      this._message = message;
      this._onAnswer = onAnswer;
      this._state = DialogState.Requested;
    }
  }

  /// <summary>
  /// Shows the dialog from the tick rather than from Show, so a request made before Activate waits
  /// until activation.
  /// </summary>
  public void Tick(float deltaTime)
  {
    if (!this._active)
      return;
    if (this._state == DialogState.Requested)
    {
      this.ShowDialog();
      this._state = DialogState.Shown;
    }
  }

  private void ShowDialog()
  {
    GenericErrorData data = new GenericErrorData(ResourceStrings.DecodeString(-1506138461), this._message + ResourceStrings.DecodeString(-1506138466), ResourceStrings.DecodeString(-1506138267), ResourceStrings.DecodeString(-1506138264), new Action(this.OnConfirm), new Action(this.OnCancel));
    this.DialogPresenter.ShowError(data);
  }

  private void Answer(bool confirmed)
  {
    // The state returns to Idle before the callback runs, so the callback may call Show again
    // right away.
    this._state = DialogState.Idle;
    this._onAnswer(confirmed);
  }

  private void OnConfirm()
  {
    this.Answer(true);
  }

  private void OnCancel()
  {
    this.Answer(false);
  }

  private enum DialogState
  {
    Idle,
    Requested,
    Shown,
  }
}
