/// <summary>
/// Reports player level and robot tier changes to Telemetry while ConfigFlags.dyd is set. Handlers
/// are registered after injection and removed on framework destruction. Level changes are sent as
/// an ascending range and tier changes as a descending range, each starting from the last value
/// reported.
/// </summary>
internal sealed class ProgressionNotifier : InjectableBehaviour, Svelto.Context.IWaitForFrameworkDestruction {
    /// <summary>
    /// Static, so the last reported values are shared across instances and start at 0, making the
    /// first report a range from 0.
    /// </summary>
    static uint lastPlayerLevel;
    static uint lastRobotTier;

    IPlayerLevel playerLevel;
    IRobotTier robotTier;

    public ProgressionNotifier() {
    }

    [Svelto.IoC.Inject]
    IPlayerLevel PlayerLevel {
        set {
            playerLevel = value;
        }
        get {
            return playerLevel;
        }
    }

    [Svelto.IoC.Inject]
    IRobotTier RobotTier {
        set {
            robotTier = value;
        }
        get {
            return robotTier;
        }
    }

    public void OnDependenciesInjected() {
        PlayerLevel.OnPlayerLevelChanged(HandlePlayerLevelChanged);
        RobotTier.RegisterOnRobotTierChanged(HandleRobotTierChanged);
    }

    public void OnFrameworkDestroyed() {
        PlayerLevel.UnregisterOnPlayerLevelChanged(HandlePlayerLevelChanged);
        RobotTier.UnregisterOnRobotTierChanged(HandleRobotTierChanged);
    }

    void HandlePlayerLevelChanged(uint a) {
        if (ConfigFlags.dyd) {
            // Repeated equal values are ignored. The stored value changes only while the flag is
            // on, so with last 3, a change to 4 while off, then 5 while on, the range reported is
            // 3 to 5.
            if (lastPlayerLevel != a) {
                Telemetry.TrackRangeAscending(lastPlayerLevel, a);
                lastPlayerLevel = a;
            }
        }
    }

    void HandleRobotTierChanged(uint a) {
        if (ConfigFlags.dyd) {
            // Follows the same rule as the player level, but the tier range is sent descending.
            if (lastRobotTier != a) {
                Telemetry.TrackRangeDescending(lastRobotTier, a);
                lastRobotTier = a;
            }
        }
    }
}
