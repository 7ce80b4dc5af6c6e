/*
 * Drives a ranked battle timer view from tier-monitor, countdown and GUI-screen callbacks. The
 * ranked state sets the view's colour and description, and time steps set its time. Visibility is
 * recomputed whenever the tier, the open screen or the countdown changes. The view must be
 * registered through RegisterView before initialization and before any callback fires, since each
 * handler uses _view without a null check.
 */
using Svelto.Context;
using Svelto.IoC;

internal sealed class RankedBattleTimerPresenter : InjectableBehaviour, IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{
	private RankedBattleTimerView _view;
	/// <summary>
	/// Starts true so the view can show before any countdown callback arrives.
	/// </summary>
	private bool _countdownHidden = true;

	[Inject]
	public RobotTierMonitor robotTierMonitor { private get; set; }

	[Inject]
	internal BattleCountdownPresenter countdownPresenter { private get; set; }

	[Inject]
	internal IRobotTier robotTier { private get; set; }

	[Inject]
	public GuiScreenManager guiScreenManager { private get; set; }

	public void RegisterView(RankedBattleTimerView view)
	{
		_view = view;
	}

	public void OnDependenciesInjected()
	{
		robotTierMonitor.AddStateListener(OnRankedStateChanged);
		robotTierMonitor.AddStepListener(OnTimeChanged);
		robotTierMonitor.AddTierListener(OnTierChanged);
		countdownPresenter.AddHideCallback(OnCountdownHidden);
		countdownPresenter.AddShowCallback(OnCountdownShown);
		guiScreenManager.AddStateListener(OnGuiStateChanged);
	}

	public void OnFrameworkInitialized()
	{
		InitialiseView();
	}

	public void OnFrameworkDestroyed()
	{
		robotTierMonitor.RemoveStateListener(OnRankedStateChanged);
		robotTierMonitor.RemoveStepListener(OnTimeChanged);
		robotTierMonitor.RemoveTierListener(OnTierChanged);
		countdownPresenter.RemoveHideCallback(OnCountdownHidden);
		countdownPresenter.RemoveShowCallback(OnCountdownShown);
		guiScreenManager.RemoveStateListener(OnGuiStateChanged);
	}

	private void OnCountdownHidden()
	{
		_countdownHidden = true;
		UpdateVisibility();
	}

	private void OnCountdownShown()
	{
		_countdownHidden = false;
		UpdateVisibility();
	}

	private void InitialiseView()
	{
		// At startup, ranked means both above the threshold and tier reached; later updates take
		// the state listener's bool as it is.
		SetRanked(robotTierMonitor.IsAboveThreshold() && robotTierMonitor.GetTierReached());
		UpdateVisibility();
	}

	private void OnRankedStateChanged(bool isRanked)
	{
		SetRanked(isRanked);
	}

	private void SetRanked(bool isRanked)
	{
		string description;
		if (isRanked)
		{
			_view.SetRankedColour();
			description = ResourceStrings.DecodeString(-1506112921);
		}
		else
		{
			_view.SetUnrankedColour();
			description = ResourceStrings.DecodeString(-1506112933);
		}
		_view.SetDescription(description);
	}

	private void OnTimeChanged(int time)
	{
		_view.SetTime(time);
	}

	private void OnGuiStateChanged()
	{
		UpdateVisibility();
	}

	private void OnTierChanged(bool tierReached)
	{
		UpdateVisibility();
	}

	private bool ShouldShow()
	{
		// Shown only when the tier is reached, no GUI screen is open and the countdown is hidden;
		// if any part is false, the view hides.
		return robotTierMonitor.GetTierReached() && guiScreenManager.GetOpenScreen() == GuiScreens.None && _countdownHidden;
	}

	private void UpdateVisibility()
	{
		if (ShouldShow())
		{
			_view.Show();
		}
		else
		{
			_view.Hide();
		}
	}
}
