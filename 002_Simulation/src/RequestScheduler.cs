/*
 * Times per-id delays. StartTimer unloads the id's resource and sets an expiry from its registered
 * provider's delay. Each Tick reloads a fresh shot during the final second before expiry, then
 * drops expired timers. A provider must be registered for an id before StartTimer or Tick reach
 * it.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class RequestScheduler : Framework.Tick.ITickable
{
    private GameStateService _sessionService;
    private ResourceManager _resourceService;
    private Dictionary<int, TimerEntry> _timers = new Dictionary<int, TimerEntry>();
    private Dictionary<int, RequestProvider> _providers = new Dictionary<int, RequestProvider>();
    private FasterList<int> _expired = new FasterList<int>();

    [Inject]
    public GameStateService SessionService
    {
        private get { return _sessionService; }
        set { _sessionService = value; }
    }

    [Inject]
    public ResourceManager ResourceService
    {
        private get { return _resourceService; }
        set { _resourceService = value; }
    }

    public void RegisterProvider(RequestProvider provider, int id)
    {
        _providers[id] = provider;
    }

    public void UnloadEntity(int id)
    {
        ResourceService.Unload(id);
    }

    public void Tick(float deltaSec)
    {
        // Expired ids are collected first and removed after the loop, because a dictionary cannot
        // change while it is being enumerated.
        _expired.Clear();
        foreach (KeyValuePair<int, TimerEntry> timer in _timers)
        {
            if (timer.Value.ExpiryTime <= Time.realtimeSinceStartup)
            {
                _expired.Add(timer.Key);
            }
            else if (timer.Value.ExpiryTime - 1f <= Time.realtimeSinceStartup)
            {
                RailGunShot shot = _providers[timer.Key].CreateShot();
                ResourceService.Load(timer.Key, shot);
            }
        }
        for (int i = 0; i < _expired.Count; i++)
        {
            _timers.Remove(_expired[i]);
        }
    }

    public void StartTimer(int id, RailGunShot shot)
    {
        // A timer already running for the id is left as it is, so repeated starts do not push its
        // expiry back.
        if (!_timers.ContainsKey(id))
        {
            float expiryTime = Time.realtimeSinceStartup + _providers[id].GetDelay();
            _timers[id] = new TimerEntry(expiryTime);
            ResourceService.Unload(id);
        }
    }

    internal sealed class TimerEntry
    {
        public float ExpiryTime;

        public TimerEntry(float expiryTime)
        {
            ExpiryTime = expiryTime;
        }
    }
}
