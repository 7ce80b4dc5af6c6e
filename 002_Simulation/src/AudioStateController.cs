/*
 * Plays Fabric sound events when a broadcaster reports a pair of ints. The handler is subscribed
 * once dependencies are injected and handed back on framework destruction. GameStateService
 * decides which of three events is posted.
 */
using System;
using Fabric;
using Svelto.Context;
using Svelto.IoC;

internal sealed class AudioStateController : InjectableBehaviour, IWaitForFrameworkDestruction
{
	[Inject]
	internal IMatchListener StateBroadcaster
	{
		private get
		{
			return this.stateBroadcaster;
		}
		set
		{
			this.stateBroadcaster = value;
		}
	}

	[Inject]
	public GameStateService SessionState
	{
		private get
		{
			return this.sessionState;
		}
		set
		{
			this.sessionState = value;
		}
	}

	public void OnDependenciesInjected()
	{
		this.StateBroadcaster.__n519043a320196db653df6625(new Action<int, int>(this.OnPlayersChanged));
	}

	public void OnFrameworkDestroyed()
	{
		this.StateBroadcaster.__n6f34458a1c72f813c86ff5a3(new Action<int, int>(this.OnPlayersChanged));
	}

	/// <summary>
	/// An equal pair posts nothing. The checks run in order: epn(previousPlayer) wins first, then
	/// epn(currentPlayer), which picks between two events by the size of eqi(). The last event is
	/// posted in every other case.
	/// </summary>
	private void OnPlayersChanged(int previousPlayer, int currentPlayer)
	{
		if (previousPlayer != currentPlayer)
		{
			if (this.SessionState.epn(previousPlayer))
			{
				EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506083889), EventAction.PlaySound);
			}
			else if (this.SessionState.epn(currentPlayer))
			{
				if (this.HasAtMostTwoPlayers())
				{
					EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506083946), EventAction.PlaySound);
				}
				else
				{
					EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506084738), EventAction.PlaySound);
				}
			}
			else
			{
				EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506084738), EventAction.PlaySound);
			}
		}
	}

	/// <summary>
	/// True when eqi() holds 0, 1 or 2 entries.
	/// </summary>
	private bool HasAtMostTwoPlayers()
	{
		return this.SessionState.eqi().Count <= 2;
	}

	private IMatchListener stateBroadcaster;

	private GameStateService sessionState;
}
