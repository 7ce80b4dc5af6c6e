/*
 * Relays match and player events to its own listeners. After injection it subscribes to the score,
 * status and message events of the injected notifiers and forwards each with a narrower signature;
 * on framework destruction it unsubscribes the same handlers. Each outgoing event starts as a
 * shared static no-op delegate, so forwarding never needs a null check. OnDependenciesInjected
 * must run before any events flow, and OnFrameworkDestroyed mirrors it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Stats;
using Svelto.Context;
using Team;
using Type;
using UI.MobileInGame;
using UI.MobileInGame.Summary;
using UI.MobilePCGame;
using UI.MobilePCGame.Summary;
using UI.MobileTabletInGame;
using UI.PcInGame.Summary;
using UI.TabletInGame;
using UI.TabletInGame.Summary;
using UnityEngine;

internal sealed class MatchEventRelay : InjectableBehaviour, IMatchListener, IWaitForFrameworkDestruction
{
	private ConnectivityNotifier matchEvents;

	private StatusBroadcaster playerEvents;

	private Action<int> onPlayerJoined;

	private Action<int, string> onPlayerNamed;

	private Action<int, int> onScoreChanged;

	/// <summary>
	/// The shared no-op handlers are created once, on first construction, and reused by every
	/// instance as the starting delegate.
	/// </summary>
	private static Action<int> emptyJoinedHandler;

	private static Action<int, string> emptyNamedHandler;

	private static Action<int, int> emptyScoreHandler;

	public MatchEventRelay()
	{
		if (MatchEventRelay.emptyJoinedHandler == null)
		{
			MatchEventRelay.emptyJoinedHandler = new Action<int>(MatchEventRelay.IgnoreJoined);
		}
		// Because the no-op stays in the invocation list, removing every added listener still
		// leaves a callable delegate.
		this.onPlayerJoined = MatchEventRelay.emptyJoinedHandler;
		if (MatchEventRelay.emptyNamedHandler == null)
		{
			MatchEventRelay.emptyNamedHandler = new Action<int, string>(MatchEventRelay.IgnoreNamed);
		}
		this.onPlayerNamed = MatchEventRelay.emptyNamedHandler;
		if (MatchEventRelay.emptyScoreHandler == null)
		{
			MatchEventRelay.emptyScoreHandler = new Action<int, int>(MatchEventRelay.IgnoreScore);
		}
		this.onScoreChanged = MatchEventRelay.emptyScoreHandler;
	}

	/// <summary>
	/// Synchronized serializes add and remove calls on this instance, so concurrent changes to the
	/// delegate chain are not lost.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	public void AddJoinedListener(Action<int> listener)
	{
		this.onPlayerJoined = (Action<int>)Delegate.Combine(this.onPlayerJoined, listener);
	}

	[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	public void RemoveJoinedListener(Action<int> listener)
	{
		this.onPlayerJoined = (Action<int>)Delegate.Remove(this.onPlayerJoined, listener);
	}

	[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	public void AddNamedListener(Action<int, string> listener)
	{
		this.onPlayerNamed = (Action<int, string>)Delegate.Combine(this.onPlayerNamed, listener);
	}

	[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	public void RemoveNamedListener(Action<int, string> listener)
	{
		this.onPlayerNamed = (Action<int, string>)Delegate.Remove(this.onPlayerNamed, listener);
	}

	[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	public void AddScoreListener(Action<int, int> listener)
	{
		this.onScoreChanged = (Action<int, int>)Delegate.Combine(this.onScoreChanged, listener);
	}

	[System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.Synchronized)]
	[System.Runtime.CompilerServices.SpecialName]
	public void RemoveScoreListener(Action<int, int> listener)
	{
		this.onScoreChanged = (Action<int, int>)Delegate.Remove(this.onScoreChanged, listener);
	}

	[Svelto.IoC.Inject]
	public ConnectivityNotifier MatchEvents
	{
		private get
		{
			return this.matchEvents;
		}
		set
		{
			this.matchEvents = value;
		}
	}

	[Svelto.IoC.Inject]
	public StatusBroadcaster PlayerEvents
	{
		private get
		{
			return this.playerEvents;
		}
		set
		{
			this.playerEvents = value;
		}
	}

	public void OnDependenciesInjected()
	{
		// Handlers are bound to instance methods rather than lambdas, so OnFrameworkDestroyed can
		// build equal delegates to remove them.
		this.MatchEvents.dhx(new Action<int, int>(this.OnScoreChanged));
		this.PlayerEvents.AddStatusListener(new Action<int, string, MachineContext>(this.OnPlayerStatus));
		this.PlayerEvents.AddMessageListener(new Action<int, string>(this.OnPlayerMessage));
	}

	private void OnPlayerStatus(int playerId, string name, MachineContext context)
	{
		// Only the player id is forwarded; the name and machine context from the status event are
		// dropped.
		this.onPlayerJoined(playerId);
	}

	private void OnPlayerMessage(int playerId, string message)
	{
		// The message text is passed on as the second argument of the named event.
		this.onPlayerNamed(playerId, message);
	}

	public void HandleScoreChanged(int playerId, int score)
	{
	}

	/// <summary>
	/// Score changes from MatchEvents reach listeners only through this method; HandleScoreChanged
	/// takes no part in that path.
	/// </summary>
	private void OnScoreChanged(int playerId, int score)
	{
		this.onScoreChanged(playerId, score);
	}

	public void OnFrameworkDestroyed()
	{
		// Delegates over the same method and target compare equal, so these new instances match
		// the ones added at injection.
		this.MatchEvents.dhy(new Action<int, int>(this.OnScoreChanged));
		this.PlayerEvents.RemoveStatusListener(new Action<int, string, MachineContext>(this.OnPlayerStatus));
		this.PlayerEvents.RemoveMessageListener(new Action<int, string>(this.OnPlayerMessage));
	}

	/// <summary>
	/// No-op targets for the default delegates.
	/// </summary>
	private static void IgnoreJoined(int playerId)
	{
	}

	private static void IgnoreNamed(int playerId, string message)
	{
	}

	private static void IgnoreScore(int playerId, int score)
	{
	}
}
