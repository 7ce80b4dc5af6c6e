/*
 * Holds the player's total earned RP and requests it from the service once dependencies are
 * injected. Callers of OnTotalRPEarnedLoaded who come after the total is known are called at once,
 * while earlier ones wait for the load. Later updates and deltas notify the change listeners.
 */
using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class TotalRPEarnedTracker : InjectableBehaviour, ITotalRPEarned
{
    private Action<uint> _onLoaded = delegate { };
    private Action<uint> _onChanged = delegate { };
    private uint[] _totalRPEarned;

    [Inject]
    public IServiceRequestFactory RequestFactory { private get; set; }

    public void OnDependenciesInjected()
    {
        LoadTotalRPEarned();
    }

    public void OnTotalRPEarnedLoaded(Action<uint> onLoaded)
    {
        if (_totalRPEarned != null)
        {
            onLoaded(_totalRPEarned[0]);
        }
        else
        {
            _onLoaded += onLoaded;
        }
    }

    public void OnTotalRPEarnedChanged(Action<uint> onChanged)
    {
        _onChanged += onChanged;
    }

    public void UpdateTotalRPEarned(uint total)
    {
        // Setting a total directly also counts as loaded, so a later server answer is ignored by
        // OnLoaded.
        _totalRPEarned = new uint[1];
        _totalRPEarned[0] = total;
        _onChanged(_totalRPEarned[0]);
    }

    public void ChangeTotalRPEarned(int delta)
    {
        if (_totalRPEarned != null)
        {
            // The delta is applied in signed arithmetic, so 100 plus -30 stores 70.
            int total = (int)_totalRPEarned[0] + delta;
            _totalRPEarned[0] = (uint)total;
            _onChanged(_totalRPEarned[0]);
        }
    }

    private void LoadTotalRPEarned()
    {
        IServiceRequest request = RequestFactory.Create<RPTotalStateRequest>()
            .SetAnswer(new ServiceAnswer<uint[]>(OnLoaded, OnFailed));
        request.Execute();
    }

    private void OnLoaded(uint[] total)
    {
        if (_totalRPEarned == null)
        {
            _totalRPEarned = total;
            _onLoaded(_totalRPEarned[0]);
            // A zero change re-sends the loaded total to the change listeners.
            ChangeTotalRPEarned(0);
        }
    }

    private void OnFailed(ServiceBehaviour behaviour)
    {
        ErrorWindow.ShowStandardErrorWindow(behaviour);
    }
}
