/*
 * Re-publishes messages from two injected sources on four string channels. Joins from
 * ErrorLogProvider go to the error channel and leaves to debug; added invites from
 * StatusFeedProvider go to info and friend updates to warning. Listeners subscribe per channel
 * under an instance lock, while forwarding calls them without locking. Source subscriptions are
 * made after injection and dropped on framework teardown.
 */
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.IoC;

sealed class LogForwarder : InjectableBehaviour, IWaitForFrameworkDestruction
{
    /// <summary>
    /// Each channel starts with an empty delegate so Invoke never meets null.
    /// </summary>
    System.Action<string> _onInfo = delegate { };
    System.Action<string> _onWarning = delegate { };
    System.Action<string> _onError = delegate { };
    System.Action<string> _onDebug = delegate { };

    [Inject] public PlatoonCoordinator ErrorLogProvider { private get; set; }
    [Inject] public FriendInviteService StatusFeedProvider { private get; set; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddInfoListener(System.Action<string> value)
    {
        _onInfo += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveInfoListener(System.Action<string> value)
    {
        _onInfo -= value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddWarningListener(System.Action<string> value)
    {
        _onWarning += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveWarningListener(System.Action<string> value)
    {
        _onWarning -= value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddErrorListener(System.Action<string> value)
    {
        _onError += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveErrorListener(System.Action<string> value)
    {
        _onError -= value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDebugListener(System.Action<string> value)
    {
        _onDebug += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDebugListener(System.Action<string> value)
    {
        _onDebug -= value;
    }

    public void OnDependenciesInjected()
    {
        ErrorLogProvider.AddJoinListener(ForwardError);
        ErrorLogProvider.AddLeaveListener(ForwardDebug);
        StatusFeedProvider.AddInviteAddedListener(ForwardInfo);
        StatusFeedProvider.AddFriendUpdatedListener(ForwardWarning);
    }

    public void OnFrameworkDestroyed()
    {
        // Each provider is checked for null before unsubscribing, so teardown still runs if an
        // injection did not happen.
        if (ErrorLogProvider != null)
        {
            ErrorLogProvider.RemoveJoinListener(ForwardError);
            ErrorLogProvider.RemoveLeaveListener(ForwardDebug);
        }
        if (StatusFeedProvider != null)
        {
            StatusFeedProvider.RemoveInviteAddedListener(ForwardInfo);
            StatusFeedProvider.RemoveFriendUpdatedListener(ForwardWarning);
        }
    }

    /// <summary>
    /// The forwarders are named methods, so teardown can remove the same handlers it added.
    /// </summary>
    void ForwardInfo(string message)
    {
        _onInfo.Invoke(message);
    }

    void ForwardWarning(string message)
    {
        _onWarning.Invoke(message);
    }

    void ForwardError(string message)
    {
        _onError.Invoke(message);
    }

    void ForwardDebug(string message)
    {
        _onDebug.Invoke(message);
    }
}
