using Svelto.IoC;

/// <summary>
/// Shows the obsolete-cubes warning at most once per pending flag. IsCleared becomes true only
/// after the dialog is dismissed, or at once if no warning is pending.
/// </summary>
internal sealed class ObsoleteCubesGuard
{
  private bool _cleared;
  private ErrorDialogService _dialogPresenter;
  private static bool _obsoleteWarningPending;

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

  private static bool IsObsoleteWarningPending()
  {
    return _obsoleteWarningPending;
  }

  public static void SetObsoleteWarningShown(bool pending)
  {
    _obsoleteWarningPending = pending;
  }

  public bool IsCleared()
  {
    return this._cleared;
  }

  public void CheckObsoleteCubes()
  {
    if (IsObsoleteWarningPending())
    {
      // Clears the flag before showing, so another check doesn't show the dialog twice.
      SetObsoleteWarningShown(false);
      GenericErrorData data = new GenericErrorData(StringTable.Instance.GetTitle(RequestKind.OBOSOLETE_CUBES), StringTable.Instance.GetBody(RequestKind.OBOSOLETE_CUBES), ResourceStrings.DecodeString(-1506112068), () => this._cleared = true);
      this.DialogPresenter.ShowError(data);
    }
    else
    {
      this._cleared = true;
    }
  }
}
