/*
 * Defers an error popup until showing is allowed. Show records the count and close callback and
 * marks the popup Pending, but nothing appears until RequestDismiss sets _canShow. The next Tick
 * then shows the popup once and moves it to Shown. Its button closes it, returning to Idle and
 * passing true to the stored callback.
 */
using System;
using Framework.Tick;
using Svelto.IoC;

sealed class ErrorPopupPresenter : ITickable
{
    enum PopupState
    {
        Idle,
        Pending,
        Shown
    }

    int _count;
    Action<bool> _onClosed;
    PopupState _state;
    bool _canShow;

    [Inject]
    public ErrorDialogService PopupPresenter { private get; set; }

    /// <summary>
    /// Nothing in this class clears the flag again, so once it is set every later Show is displayed
    /// on the following Tick.
    /// </summary>
    internal void RequestDismiss()
    {
        _canShow = true;
    }

    /// <summary>
    /// Calling Show again before the popup appears overwrites the earlier count and callback.
    /// </summary>
    internal void Show(int count, Action<bool> onClosed)
    {
        _count = count;
        _onClosed = onClosed;
        _state = PopupState.Pending;
    }

    public void Tick(float deltaTime)
    {
        if (!_canShow)
            return;

        if (_state == PopupState.Pending)
        {
            ShowPopup();
            _state = PopupState.Shown;
        }
    }

    void ShowPopup()
    {
        string body;
        // A count of exactly 1 takes the singular suffix; a count of 3 takes the other one.
        if (_count == 1)
            body = ResourceStrings.DecodeString(-1506105258) + _count + ResourceStrings.DecodeString(-1506105274);
        else
            body = ResourceStrings.DecodeString(-1506105258) + _count + ResourceStrings.DecodeString(-1506105287);

        GenericErrorData data = new GenericErrorData(ResourceStrings.DecodeString(-1506105317), body,
            ResourceStrings.DecodeString(-1506105331), () => Close(true));

        PopupPresenter.mtm(data);
    }

    void Close(bool result)
    {
        _state = PopupState.Idle;
        _onClosed(result);
    }
}
