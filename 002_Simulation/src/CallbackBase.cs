using System;

/// <summary>
/// Base for friend event handlers that forward a single result of type T to one callback.
/// </summary>
internal abstract class CallbackBase<T> : FriendEventHandler
{
  private Action<T> _callback;

  public CallbackBase(Action<T> callback)
  {
    this._callback = callback;
  }

  protected void InvokeCallback(T data)
  {
    Print.Log(ResourceStrings.DecodeString(-1506104447));
    this._callback(data);
  }
}
