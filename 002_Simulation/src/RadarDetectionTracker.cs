using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;

/// <summary>
/// Sends at most one first-detection request per ID for the lifetime of this tracker.
/// </summary>
internal sealed class RadarDetectionTracker : InjectableBehaviour, IWaitForFrameworkDestruction
{
    HashSet<int> sentFirstDetectionRequest;
    EventDispatcher2 _eventDispatcher;
    RadarJammerTracker _trackedRadarLookup;
    RadarEventHub _enemyRadarFeed;
    GameStateService _ownerLookup;
    SpottedEnemyTracker _connectionFeed;

    [Inject]
    internal EventDispatcher2 EventDispatcher
    {
        private get { return _eventDispatcher; }
        set { _eventDispatcher = value; }
    }

    [Inject]
    internal RadarJammerTracker TrackedRadarLookup
    {
        private get { return _trackedRadarLookup; }
        set { _trackedRadarLookup = value; }
    }

    [Inject]
    internal RadarEventHub EnemyRadarFeed
    {
        private get { return _enemyRadarFeed; }
        set { _enemyRadarFeed = value; }
    }

    [Inject]
    internal GameStateService OwnerLookup
    {
        private get { return _ownerLookup; }
        set { _ownerLookup = value; }
    }

    [Inject]
    internal SpottedEnemyTracker ConnectionFeed
    {
        private get { return _connectionFeed; }
        set { _connectionFeed = value; }
    }

    public void OnFrameworkDestroyed()
    {
        // The listener removals must match the additions in OnDependenciesInjected so no callbacks
        // arrive after the framework is destroyed.
        EnemyRadarFeed.RemoveRadarEnteredListener(OnSomethingAdded);
        ConnectionFeed.RemoveSpottedListener(OnPlayerRemove);
    }

    public void OnDependenciesInjected()
    {
        // The set is created here, so this must run before any listener callback fires.
        sentFirstDetectionRequest = new HashSet<int>();

        EnemyRadarFeed.AddRadarEnteredListener(OnSomethingAdded);
        ConnectionFeed.AddSpottedListener(OnPlayerRemove);
    }

    void OnSomethingAdded(int cubeEnemyId_, CubeEnemyRadar cubeEnemyRadar_)
    {
        // Only radars that are not jammed and that belong to an enemy owner count as a detection.
        if (TrackedRadarLookup.IsJammed(cubeEnemyId_) == false &&
            OwnerLookup.IsEnemy(cubeEnemyRadar_.ownerId))
        {
            AddCubeEnemyId(cubeEnemyId_);
        }
    }

    void OnPlayerRemove(int playerId_)
    {
        if (OwnerLookup.HasSomething(playerId_) == false)
        {
            AddCubeEnemyId(playerId_);
        }
    }

    void AddCubeEnemyId(int cubeEnemyId_)
    {
        // HashSet.Add returns false for an ID that is already present, so repeat events send
        // nothing. Entries are never removed.
        if (sentFirstDetectionRequest.Add(cubeEnemyId_))
        {
            SendFirstDetectionRequest(cubeEnemyId_);
        }
    }

    void SendFirstDetectionRequest(int cubeEnemyId_)
    {
        RadarDetectionEvent message = new RadarDetectionEvent(cubeEnemyId_);

        EventDispatcher.SendMessage(NetworkEvents.NetworkEvent.RequestFirstRadarDetection, message);
    }
}
