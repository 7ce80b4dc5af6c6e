/*
 * Decides whether the boss button may be used by combining three locks: a tier lock from the
 * highest tier reported by ProgressService, a countdown started from a cooldown value fetched by a
 * service request, and a rank check. OnFrameworkInitialized must run first, because it subscribes
 * to tier changes and issues the request whose answer calls SetCooldown. After that, Tick counts
 * the cooldown down and raises the cooldown and seconds events, and tier updates raise the unlock
 * event. GetBossButtonState reads the same shared fields to pick the button state.
 */
using Framework.Tick;
using Svelto.Context;
using Svelto.ServiceLayer;
using System;
using Svelto.IoC;
using System.Collections.Generic;

internal sealed class BossCooldownTimer : ITickable, IWaitForFrameworkDestruction,
                              IWaitForFrameworkInitialization
{
#pragma warning disable 1591

    IRobotTier robotTierProvider;

    [Inject]
    public IRobotTier RobotTierProvider
    {
        private get { return robotTierProvider ; }
        set { robotTierProvider = value; }
    }

    PlatoonCoordinator progressService;

    [Inject]
    public PlatoonCoordinator ProgressService
    {
        private get { return progressService; }
        set { progressService = value; }
    }

    RobotTierMonitor rankService;

    [Inject]
    internal RobotTierMonitor RankService
    {
        private get { return rankService; }
        set { rankService = value; }
    }

    IServiceRequestFactory requestFactory;

    [Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get { return requestFactory; }
        set { requestFactory = value; }
    }

#pragma warning restore 1591

    /// <summary>
    /// Starts at uint.MaxValue, so the tier lock stays shut until SetRequiredTier is called, unless
    /// the highest tier itself equals uint.MaxValue.
    /// </summary>
    uint requiredTier = uint.MaxValue;
    bool cooldownReceived, cooldownOver;
    bool tierUnlocked;
    /// <summary>
    /// Seconds left, which Tick lowers; the last subtraction is not clamped, so it can end slightly
    /// below zero.
    /// </summary>
    double cooldownSeconds = double.MaxValue;
    int displayedSeconds;
    DateTime lastTickTime;

    /// <summary>
    /// Event is called when Boss button is locked or unlocked
    /// </summary>
    /// <param name="listener">Subscriber</param>
    public void AddCooldownListener(Action listener)
    {
        cooldownChanged += listener;
    }

    public void RemoveCooldownListener(Action listener)
    {
        cooldownChanged -= listener;
    }

    /// <summary>
    /// Event is called each second
    /// </summary>
    /// <param name="listener">Subscriber</param>
    public void AddSecondsListener(Action<int> listener)
    {
        secondsChanged += listener;
    }

    public void RemoveSecondsListener(Action<int> listener)
    {
        secondsChanged -= listener;
    }

    /// <summary>
    /// Event is called when button tier lock changes
    /// </summary>
    /// <param name="listener">Subscriber</param>
    public void AddUnlockListener(Action listener)
    {
        unlockChanged += listener;
    }

    public void RemoveUnlockListener(Action listener)
    {
        unlockChanged -= listener;
    }

    /// <summary>
    /// Function is called by external objects when framework is initialized.
    /// </summary>
    public void OnFrameworkInitialized()
    {
        RobotTierProvider.RegisterOnRobotTierChanged(OnRobotTierChanged);
        ProgressService.AddTiersListener(OnProgressChanged);

        var request = RequestFactory.Create<CooldownRequest>();

        request.SetAnswer(new ServiceAnswer<ScalarValue>(delegate(ScalarValue value)
        {
            SetCooldown(value.Amount);
        }));

        request.Execute();
    }

    /// <summary>
    /// Function is called by external objects when framework is destructed.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        RobotTierProvider.UnregisterOnRobotTierChanged(OnRobotTierChanged);
        ProgressService.RemoveTiersListener(OnProgressChanged);
    }

    public void SetRequiredTier(uint tier)
    {
        requiredTier = tier;

        UpdateTierLock();
    }

    public void SetCooldown(double seconds)
    {
        cooldownSeconds = seconds;
        // Resetting the tick time here makes the next Tick subtract only the time since this
        // answer arrived, not since an earlier tick.
        lastTickTime = DateTime.UtcNow;
        cooldownReceived = true;

        var over = IsCooldownOver();

        // Listeners hear only transitions, so a zero cooldown received at once fires
        // cooldownChanged a single time.
        if (over != cooldownOver)
        {
            cooldownOver = over;
            cooldownChanged();
        }
    }

    public void OnRobotTierChanged(uint tier)
    {
        UpdateTierLock();
    }

    public void OnProgressChanged(Dictionary<string, uint> tiers)
    {
        UpdateTierLock();
    }

    /// <summary>
    /// Checks in a fixed order, so a button that is both tier locked and cooling down reports
    /// TierLocked; RankLocked is returned when the rank service says the player is above its
    /// threshold.
    /// </summary>
    public EnterPlanetDialogue.BossButtonState GetBossButtonState()
    {
        if (tierUnlocked == false) return EnterPlanetDialogue.BossButtonState.TierLocked;
        if (IsCooldownOver() == false) return EnterPlanetDialogue.BossButtonState.CooldownLocked;
        if (RankService.IsAboveThreshold()) return EnterPlanetDialogue.BossButtonState.RankLocked;

        return EnterPlanetDialogue.BossButtonState.Enabled;
    }

    bool IsCooldownOver()
    {
        return cooldownSeconds <= 0 && cooldownReceived;
    }

    /// <summary>
    /// Rounds up so that a partial second still shows: 4.2 seconds left displays as 5, and 0.3
    /// displays as 1.
    /// </summary>
    int GetRemainingSeconds()
    {
        return (int)Math.Ceiling(cooldownSeconds);
    }

    /// <summary>
    /// Compares against the highest tier from ProgressService rather than any tier argument, so
    /// both tier callbacks just re-run this, and unlockChanged fires only when the result flips.
    /// </summary>
    void UpdateTierLock()
    {
        var unlocked = ProgressService.GetHighestTier() >= requiredTier;

        if (unlocked != tierUnlocked)
        {
            tierUnlocked = unlocked;
            unlockChanged();
        }
    }

    /// <summary>
    /// Function is called by external objects on update.
    /// </summary>
    public void Tick(float deltaTime)
    {
        if (cooldownReceived == false) return;

        // Uses DateTime.UtcNow instead of deltaTime, so the countdown follows real time; for
        // example, with 3.5 seconds left and 0.5 seconds since the last tick, 3.0 remains and 3 is
        // shown.
        var now = DateTime.UtcNow;
        var elapsed = Convert.ToSingle((now - lastTickTime).TotalSeconds);
        lastTickTime = now;

        if (cooldownSeconds > 0)
        {
            cooldownSeconds -= elapsed;
        }

        var over = IsCooldownOver();

        if (over != cooldownOver)
        {
            cooldownOver = over;
            cooldownChanged();
        }

        var remaining = GetRemainingSeconds();

        // The displayedSeconds == 0 test makes the first tick always publish, and keeps it
        // publishing on every tick while the shown value is 0.
        if (remaining != displayedSeconds || displayedSeconds == 0)
        {
            displayedSeconds = remaining;
            secondsChanged(displayedSeconds);
        }
    }

    /// <summary>
    /// Initialised with empty delegates so the events can be invoked when no listeners are
    /// attached.
    /// </summary>
    Action cooldownChanged = delegate { };
    Action<int> secondsChanged = delegate { };
    Action unlockChanged = delegate { };
}
