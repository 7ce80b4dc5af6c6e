/*
 * Two multicast channels: one carries a status code with a message and a MachineContext, the other
 * a code with a message. Listeners are added and removed under a lock on the instance, and the
 * Notify methods invoke every current listener.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class StatusBroadcaster
{
    /// <summary>
    /// Both start with an empty delegate that no Remove call can take out, so notifying with no
    /// listeners does nothing.
    /// </summary>
    private System.Action<int, string, MachineContext> onStatus = delegate { };
    private System.Action<int, string> onMessage = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStatusListener(System.Action<int, string, MachineContext> listener)
    {
        this.onStatus += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStatusListener(System.Action<int, string, MachineContext> listener)
    {
        this.onStatus -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMessageListener(System.Action<int, string> listener)
    {
        this.onMessage += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMessageListener(System.Action<int, string> listener)
    {
        this.onMessage -= listener;
    }

    public void NotifyStatus(int code, string message, MachineContext context)
    {
        this.onStatus(code, message, context);
    }

    public void NotifyMessage(int code, string message)
    {
        this.onMessage(code, message);
    }
}
