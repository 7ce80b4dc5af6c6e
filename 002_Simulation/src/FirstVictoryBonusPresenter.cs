/*
 * Shows or hides a first-victory bonus view in response to events. OnDependenciesInjected
 * subscribes to repair start and finish, screen-state changes, a PlayerStatus event and a
 * LevelEvents event, and UnregisterListeners removes the same five. Repair start and the
 * LevelEvents event hide the view directly, while the other events re-evaluate visibility.
 */
using Svelto.IoC;

internal
sealed class FirstVictoryBonusPresenter : InjectableBehaviour
{
	public FirstVictoryBonusPresenter()
	{}

	[Inject]
	internal
	MothershipRepairController BonusTimer
	{
		private get
		{
			return bonusTimer;
		}
		set
		{
			bonusTimer = value;
		}
	}

	[Inject]
	internal
	GuiScreenManager GuiScreenState
	{
		private get
		{
			return guiScreenState;
		}
		set
		{
			guiScreenState = value;
		}
	}

	[Inject]
	internal
	FrameworkEvents PlayerStatus
	{
		private get
		{
			return playerStatus;
		}
		set
		{
			playerStatus = value;
		}
	}

	[Inject]
	internal
	aei LevelEvents
	{
		private get
		{
			return levelEvents;
		}
		set
		{
			levelEvents = value;
		}
	}

	/// <summary>
	/// This must be called before any subscribed event fires, since both handlers call into view.
	/// </summary>
	public
	void SetView(FirstVictoryBonusView view)
	{
		this.view = view;
	}

	public void OnDependenciesInjected()
	{
		BonusTimer.AddRepairStartedListener(HideView);
		BonusTimer.AddRepairFinishedListener(RefreshView);
		GuiScreenState.AddStateListener(RefreshView);
		PlayerStatus.pfc(RefreshView);
		LevelEvents.lup(HideView);
	}

	private
	void HideView()
	{
		view.Hide();
	}

	private
	void RefreshView()
	{
		// The view is visible only when no screen or the chat screen is open, no repair is in
		// progress and pgq() is true; any other state hides it.
		if ((GuiScreenState.GetOpenScreen() == GuiScreens.None || GuiScreenState.GetOpenScreen() == GuiScreens.Chat)
			&& !BonusTimer.IsRepairing() && PlayerStatus.pgq())
		{
			view.Show();
		}
		else
		{
			view.Hide();
		}
	}

	public
	void UnregisterListeners()
	{
		BonusTimer.RemoveRepairStartedListener(HideView);
		BonusTimer.RemoveRepairFinishedListener(RefreshView);
		GuiScreenState.RemoveStateListener(RefreshView);
		PlayerStatus.pfd(RefreshView);
		LevelEvents.luq(HideView);
	}

	private
	FirstVictoryBonusView view;
	private
	MothershipRepairController bonusTimer;
	private
	GuiScreenManager guiScreenState;
	private
	FrameworkEvents playerStatus;
	private
	aei levelEvents;
}
