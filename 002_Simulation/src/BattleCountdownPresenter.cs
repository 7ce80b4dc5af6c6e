/*
 * Drives the modal battle countdown screen. Show runs only if Connectivity.CanActivate allows it:
 * it subscribes to ranked-state, matchmaking-tick and robot-tier events, shows the view, seeds it
 * with the current ranked state, and gives Timers a callback that starts the battle. Hide
 * unsubscribes and, if the view is active, hides it, returns the session to the lobby and fires
 * the hide callbacks. SetScreen must supply the view before Show, Hide, IsVisible or any setter
 * runs, because they dereference it. View calls are wrapped so that an exception is logged rather
 * than propagated.
 */
using System;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class BattleCountdownPresenter : GuiScreen, Framework.ES.IComponent
{
    private BattleCountdownScreen screen;

    /// <summary>
    /// Both callback chains start as empty delegates, so Invoke needs no null check when nobody has
    /// registered.
    /// </summary>
    private System.Action onShown = delegate
    {
    };

    private System.Action onHidden = delegate
    {
    };

    public void AddShowCallback(System.Action callback)
    {
        this.onShown += callback;
    }

    public void RemoveShowCallback(System.Action callback)
    {
        this.onShown -= callback;
    }

    public void AddHideCallback(System.Action callback)
    {
        this.onHidden += callback;
    }

    public void RemoveHideCallback(System.Action callback)
    {
        this.onHidden -= callback;
    }

    [Inject]
    public IServiceRequestFactory ServiceRequestFactory { private get; set; }

    [Inject]
    public ElapsedSecondsTimer Matchmaking { private get; set; }

    [Inject]
    public IRobotTier RobotTiers { private get; set; }

    [Inject]
    public MultiplayerRoomClient Session { private get; set; }

    [Inject]
    public GuiScreenManager GuiNavigator { private get; set; }

    [Inject]
    public ww Timers { private get; set; }

    [Inject]
    public ErrorDialogService ErrorPopups { private get; set; }

    [Inject]
    public RobotTierMonitor RankedState { private get; set; }

    [Inject]
    public PlayerProfile TierStats { private get; set; }

    [Inject]
    public ActivationValidator Connectivity { private get; set; }

    public GuiScreens GetScreenId()
    {
        return GuiScreens.BattleCountdown;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.TimerHidden;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }
    
    public bool IsModal()
    {
        return true;
    }

    public void SetScreen(BattleCountdownScreen countdownScreen)
    {
        this.screen = countdownScreen;
    }

    public bool IsVisible()
    {
        return this.screen.IsActive();
    }

    public ScreenOpenResult Show()
    {
        // When activation is refused, nothing is subscribed and BreakAndFail is returned.
        if (this.Connectivity.CanActivate())
        {
            this.RankedState.AddStateListener(new Action<bool>(this.UpdateRankedDescription));
            this.Matchmaking.AddTickListener(new Action<int>(this.OnTimerTick));
            this.RankedState.AddStepListener(new Action<int>(this.OnRankedTimerTick));
            this.RankedState.AddTierListener(new Action<bool>(this.UpdateRankedVisibility));

            // A failing view Show is logged and swallowed. The listeners added above stay
            // registered, and the rest of Show still runs.
            try
            {
                this.screen.Show();
            }
            catch (System.Exception)
            {
                Debug.Log(ResourceStrings.DecodeString(-1506112125));
            }

            // Pushes the current threshold and tier values straight away instead of waiting for
            // the first listener callback.
            this.UpdateRankedDescription(this.RankedState.IsAboveThreshold());
            this.UpdateRankedVisibility(this.RankedState.GetTierReached());

            // When Timers invokes this callback, OnCountdownFinished calls Session.StartBattle.
            this.Timers.jhz(new System.Action(this.OnCountdownFinished));
            this.RobotTiers.RegisterOnRobotTierChanged(new System.Action<uint>(this.OnRobotTierChanged));

            // The show callbacks fire only on the successful path, just before Break is returned.
            this.onShown.Invoke();
            return ScreenOpenResult.Break;
        }
        return ScreenOpenResult.BreakAndFail;
    }

    public bool Hide()
    {
        // These are new delegate instances over the same method and target, so they compare equal
        // to the delegates added in Show.
        this.RankedState.RemoveStateListener(new System.Action<bool>(this.UpdateRankedDescription));
        this.RobotTiers.UnregisterOnRobotTierChanged(new System.Action<uint>(this.OnRobotTierChanged));

        // The state and robot-tier listeners are removed unconditionally. The tick, step and tier
        // listeners are removed, and the lobby return happens, only while the view is active;
        // otherwise Hide returns false.
        if (this.screen.IsActive())
        {
            this.Matchmaking.RemoveTickListener(new System.Action<int>(this.OnTimerTick));
            this.RankedState.RemoveStepListener(new Action<int>(this.OnRankedTimerTick));
            this.RankedState.RemoveTierListener(new Action<bool>(this.UpdateRankedVisibility));
            this.screen.Hide();
            this.Session.ReturnToLobby();

            this.onHidden.Invoke();
            return true;
        }

        return false;
    }

    public void UpdateRankedVisibility(bool visible)
    {
        try
        {
            this.screen.SetRankedTimerVisible(visible);
            this.screen.SetRankedDescriptionVisible(visible);
            // The panel needs both the visible flag and IsAboveThreshold. For example, visible
            // true with threshold false hides the panel while the timer and description still
            // show. UpdateRankedDescription applies the mirror condition, so both paths agree on
            // the panel.
            this.screen.SetRankedPanelVisible(visible && this.RankedState.IsAboveThreshold());
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    public void UpdateRankedDescription(bool aboveThreshold)
    {
        // Chooses between two resource strings according to the threshold flag.
        var text = aboveThreshold ? ResourceStrings.DecodeString(-1506112921) : ResourceStrings.DecodeString(-1506112933);
        try
        {
            this.screen.SetRankedDescription(text);
            this.screen.SetRankedPanelVisible(aboveThreshold && this.RankedState.GetTierReached());
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    public void SetExpectedWait(float seconds)
    {
        try
        {
            this.screen.SetExpectedWait(seconds);
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    public void SetServerCount(int count)
    {
        try
        {
            this.screen.SetServerCount(count);
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    public void SetRegisteredTierCounts(int[] counts)
    {
        try
        {
            this.screen.SetRegisteredTierCounts(counts);
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    public void SetOnlineTierCounts(int[] counts)
    {
        try
        {
            this.screen.SetOnlineTierCounts(counts);
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    public void SetBossCount(int count)
    {
        try
        {
            this.screen.SetBossCount(count, this.TierStats.egy);
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    public void SetGamesToday(int count)
    {
        try
        {
            this.screen.SetGamesToday(count);
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    private void OnRobotTierChanged(uint tier)
    {
        try
        {
            this.screen.SetMyTierColour(tier, this.TierStats.egy);
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    public void ShowError(RequestKind kind)
    {
        // Closes whatever screen is current by toggling GuiScreens.None with Hide, then opens the
        // popup.
        this.GuiNavigator.ToggleScreen(GuiScreens.None, GuiInputType.Hide);
        this.ShowSimpleError(kind);
    }

    public void ShowErrorAndRetry(RequestKind kind, string details, System.Action onRetry)
    {
        this.GuiNavigator.ToggleScreen(GuiScreens.None, GuiInputType.Hide);
        this.ShowRetryError(kind, details, onRetry);
    }

    void ShowRetryError(RequestKind kind, string details, System.Action onRetry)
    {
        this.OpenRetryErrorPopup(kind, details, onRetry);
    }

    void ShowSimpleError(RequestKind kind)
    {
        this.OpenErrorPopup(kind);
    }

    void OpenErrorPopup(RequestKind kind)
    {
        // The single-button popup closes through OnErrorClosed, which does nothing.
        this.ErrorPopups.mtm(new GenericErrorData(StringTable.Instance.GetTitle(kind), StringTable.Instance.GetBody(kind), ResourceStrings.DecodeString(-1506112068), OnErrorClosed));
    }

    void OpenRetryErrorPopup(RequestKind kind, string details, System.Action onRetry)
    {
        // The body is the kind's text, then a resource separator, then the caller's details.
        // OnErrorDismissed (which does nothing) and the caller's onRetry are passed as the popup's
        // two actions.
        this.ErrorPopups.mtm(new GenericErrorData(StringTable.Instance.GetTitle(kind), StringTable.Instance.GetBody(kind) + ResourceStrings.DecodeString(-1506112963) + details, ResourceStrings.DecodeString(-1506112068), ResourceStrings.DecodeString(-1506112982), OnErrorDismissed, onRetry));
    }

    public void ShowUnavailable()
    {
        // Ignored unless the countdown view is active, so an unavailable notice does not pop up
        // over other screens.
        if (this.screen.IsActive())
        {
            this.GuiNavigator.ToggleScreen(GuiScreens.None, GuiInputType.Hide);
            this.ShowSimpleError(RequestKind.LOBBY_TEMPORARILY_UNAVAILABLE);
        }
    }

    private void OnTimerTick(int seconds)
    {
        try
        {
            this.screen.SetTimer(seconds);
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    private void OnRankedTimerTick(int seconds)
    {
        try
        {
            this.screen.SetRankedTimer(seconds);
        }
        catch (System.Exception)
        {
            Debug.Log(ResourceStrings.DecodeString(-1506112125));
        }
    }

    private void OnCountdownFinished()
    {
        // Reached only through the callback that Show registers with Timers.
        this.Session.StartBattle();
    }

    private static void OnErrorClosed()
    {
    }

    private static void OnErrorDismissed()
    {
    }
}
