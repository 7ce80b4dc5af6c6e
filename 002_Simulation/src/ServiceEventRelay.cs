/*
 * Relays events from the injected StatusBroadcaster to listeners added here, and lets callers push
 * int pairs to a third listener group. Status events forward only their first int, message events
 * forward their int and string, and DispatchIntPair forwards both ints. Subscriptions to the
 * broadcaster start in OnDependenciesInjected and end in OnFrameworkDestroyed.
 */
using System.Runtime.CompilerServices;

using Svelto.Context;
using Svelto.IoC;

internal sealed class ServiceEventRelay : InjectableBehaviour, IMatchListener, IWaitForFrameworkDestruction
{
    /// <summary>
    /// onErrorAction backs the Int listener methods, onErrorCodeAction the IntString ones, and
    /// onSuccessAction the IntPair ones.
    /// </summary>
    private System.Action<int> onErrorAction;
    private System.Action<int, string> onErrorCodeAction;
    private System.Action<int, int> onSuccessAction;

    public ServiceEventRelay()
    {
        // The fields are always null at this point, so each one gets a no-op delegate and the
        // dispatch methods can invoke it without a null check.
        if (onErrorAction == null)
        	onErrorAction = delegate (int a){};
        if (onErrorCodeAction == null)
        	onErrorCodeAction = delegate (int a, string msg){};
        if (onSuccessAction == null)
        	onSuccessAction = delegate (int start, int end){}; 
    }

    /// <summary>
    /// Synchronized locks on this instance, so add and remove calls from different threads run one
    /// at a time; invoking the delegates takes no lock.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddIntListener(System.Action<int> value)
    {
        onErrorAction += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveIntListener(System.Action<int> value)
    {
        onErrorAction -= value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddIntStringListener(System.Action<int, string> value)
    {
        onErrorCodeAction += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveIntStringListener(System.Action<int, string> value)
    {
        onErrorCodeAction -= value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddIntPairListener(System.Action<int, int> value)
    {
        onSuccessAction += value;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveIntPairListener(System.Action<int, int> value)
    {
        onSuccessAction -= value;
    }

    [Inject] public StatusBroadcaster	EventSource { private get; set; }
                          
    public void OnDependenciesInjected()
    {
        EventSource.AddStatusListener(new System.Action<int, string, MachineContext>(OnError));
        EventSource.AddMessageListener(new System.Action<int, string>(OnErrorCode));
    }

    /// <summary>
    /// The string and the MachineContext are dropped, so listeners receive only the first int.
    /// </summary>
    void OnError(int startTime, string errorCode, MachineContext code)
    {
        onErrorAction(startTime);
    }

    void OnErrorCode(int startTime, string errorCode)
    {
        onErrorCodeAction(startTime, errorCode);
    }
    
    public void DispatchIntPair(int start, int end)
    {
        onSuccessAction(start, end);
    }

    public void OnFrameworkDestroyed()
    {
        // New delegates for the same target and method compare equal to the ones added earlier, so
        // they match for removal.
        EventSource.RemoveStatusListener(new System.Action<int, string, MachineContext>(OnError));
        EventSource.RemoveMessageListener(new System.Action<int, string>(OnErrorCode));
    }
}
