/*
 * Tracks two things for listeners: the position inside a repeating two-phase countdown, and
 * whether the highest tier reported by PlatoonCoordinator has reached requiredTier. Configure sets
 * the phase lengths and a starting offset, and Tick does nothing until it has run. Each Tick
 * advances elapsed by real UTC time rather than deltaTime and wraps it at the cycle length. It
 * raises onStateChanged when the phase changes and onStep when the whole seconds left change. Tier
 * changes and progress updates both recompute tierReached and raise onTierChanged only when it
 * changes.
 */
using System;
using System.Runtime.CompilerServices;
using Framework.Tick;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class RobotTierMonitor : ITickable, IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{
    private uint requiredTier;

    private bool isConfigured;

    private bool isAboveThreshold;

    private float elapsed;

    private int firstPhaseDuration;

    private int secondPhaseDuration;

    private int cycleDuration;

    private int lastRemainingSeconds;

    private bool tierReached;

    private DateTime lastUpdateTime;

    private System.Action<bool> onStateChanged = delegate { };

    private System.Action<int> onStep = delegate { };

    private System.Action<bool> onTierChanged = delegate { };

    private IRobotTier robotTier;

    private PlatoonCoordinator progressService;

    public RobotTierMonitor()
    {
        // The tier counts as reached when GetHighestTier() returns at least 2.
        this.requiredTier = 2u;
    }

    /// <summary>
    /// The add and remove methods lock on the instance while changing the delegate.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStateListener(System.Action<bool> listener)
    {
        this.onStateChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStateListener(System.Action<bool> listener)
    {
        this.onStateChanged -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStepListener(System.Action<int> listener)
    {
        this.onStep += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStepListener(System.Action<int> listener)
    {
        this.onStep -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTierListener(System.Action<bool> listener)
    {
        this.onTierChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTierListener(System.Action<bool> listener)
    {
        this.onTierChanged -= listener;
    }

    [Inject]
    public IRobotTier RobotTier
    {
        private get
        {
            return this.robotTier;
        }
        set
        {
            this.robotTier = value;
        }
    }

    [Inject]
    public PlatoonCoordinator ProgressService
    {
        private get
        {
            return this.progressService;
        }
        set
        {
            this.progressService = value;
        }
    }

    public void OnFrameworkInitialized()
    {
        this.RobotTier.RegisterOnRobotTierChanged(new System.Action<uint>(this.OnRobotTierChanged));
        this.ProgressService.AddTiersListener(new System.Action<System.Collections.Generic.Dictionary<string, uint>>(this.OnProgressChanged));
    }

    public void OnFrameworkDestroyed()
    {
        // New delegates over the same method compare equal, so these calls remove the ones added
        // in OnFrameworkInitialized.
        this.RobotTier.UnregisterOnRobotTierChanged(new System.Action<uint>(this.OnRobotTierChanged));
        this.ProgressService.RemoveTiersListener(new System.Action<System.Collections.Generic.Dictionary<string, uint>>(this.OnProgressChanged));
    }

    public void Configure(int firstDuration, int secondDuration, float startTime)
    {
        this.firstPhaseDuration = firstDuration;
        this.secondPhaseDuration = secondDuration;
        this.cycleDuration = firstDuration + secondDuration;
        this.elapsed = startTime;
        this.lastUpdateTime = DateTime.UtcNow;
        this.isConfigured = true;
        // Fires onStateChanged right away only if the starting offset lands in a different phase
        // than the stored flag, which starts false.
        bool flag = this.IsAboveThreshold();
        if (flag != this.isAboveThreshold)
        {
            this.isAboveThreshold = flag;
            this.onStateChanged(this.isAboveThreshold);
        }
    }

    public void OnRobotTierChanged(uint tier)
    {
        this.UpdateTierReached();
    }

    public void OnProgressChanged(System.Collections.Generic.Dictionary<string, uint> tiers)
    {
        this.UpdateTierReached();
    }

    public bool GetTierReached()
    {
        return this.tierReached;
    }

    public bool IsAboveThreshold()
    {
        return this.elapsed > this.firstPhaseDuration;
    }

    private int GetRemainingSeconds()
    {
        if (this.elapsed > this.firstPhaseDuration)
        {
            // The cast truncates toward zero: with phases of 60 and 30, elapsed 70.4 gives 19 and
            // elapsed 0.5 gives 59. Elapsed of exactly 60 takes the second return and gives 0.
            return (int)(this.firstPhaseDuration + this.secondPhaseDuration - this.elapsed);
        }
        return (int)(this.firstPhaseDuration - this.elapsed);
    }

    private void UpdateTierReached()
    {
        bool flag = this.ProgressService.GetHighestTier() >= this.requiredTier;
        if (flag != this.tierReached)
        {
            this.tierReached = flag;
            this.onTierChanged(this.tierReached);
        }
    }

    public void Tick(float deltaTime)
    {
        if (this.isConfigured)
        {
            DateTime utcNow = DateTime.UtcNow;
            // deltaTime is not used; the gap comes from the wall clock, so the countdown keeps
            // pace across frame stalls.
            float num = Convert.ToSingle((utcNow - this.lastUpdateTime).TotalSeconds);
            this.lastUpdateTime = utcNow;
            this.elapsed += num;
            // Only one cycle is subtracted per tick, and the test is strict, so elapsed equal to
            // the cycle length is not wrapped.
            if (this.elapsed > this.cycleDuration)
            {
                this.elapsed -= this.cycleDuration;
            }
            bool flag = this.IsAboveThreshold();
            if (flag != this.isAboveThreshold)
            {
                this.isAboveThreshold = flag;
                this.onStateChanged(this.isAboveThreshold);
            }
            int num2 = this.GetRemainingSeconds();
            // The second condition makes onStep fire on every tick while zero seconds remain, and
            // on the first tick, since the stored value starts at 0.
            if (num2 != this.lastRemainingSeconds || this.lastRemainingSeconds == 0)
            {
                this.lastRemainingSeconds = num2;
                this.onStep(this.lastRemainingSeconds);
            }
        }
    }
}
