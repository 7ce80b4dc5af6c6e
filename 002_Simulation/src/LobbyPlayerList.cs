/*
 * Keeps a list of player list views and forwards player joined and left events from LobbyEvents to
 * each of them, from dependency injection until framework destruction. isEnabled starts as the
 * negation of ConfigFlags.dyx, while each added view is activated to match dyx itself. CloseAll
 * closes every view, sets isEnabled to true, runs whatever resetHandler holds, then swaps in a
 * static no-op. A handler assigned from outside therefore runs on one CloseAll only, until it is
 * assigned again.
 */
using System;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal sealed class LobbyPlayerList : InjectableBehaviour, IWaitForFrameworkDestruction
{
	private List<LobbyPlayerListView> playerViews;

	public Action resetHandler;

	private StatusBroadcaster lobbyEvents;

	private bool isEnabled;

	private static Action cachedInitialReset;

	private static Action cachedClosedReset;

	[Inject]
	public StatusBroadcaster LobbyEvents
	{
		private get
		{
			return lobbyEvents;
		}
		set
		{
			lobbyEvents = value;
		}
	}

	public LobbyPlayerList()
	{
		playerViews = new List<LobbyPlayerListView>();
		if (cachedInitialReset == null)
		{
			cachedInitialReset = NoOpInitialReset;
		}
		resetHandler = cachedInitialReset;
		SetEnabled(!ConfigFlags.dyx());
	}

	private void SetEnabled(bool value)
	{
		isEnabled = value;
	}

	public bool IsEnabled()
	{
		return isEnabled;
	}

	public void OnDependenciesInjected()
	{
		LobbyEvents.AddStatusListener(HandlePlayerJoined);
		LobbyEvents.AddMessageListener(HandlePlayerLeft);
	}

	public void AddPlayerView(LobbyPlayerListView view)
	{
		playerViews.Add(view);
		view.gameObject.SetActive(ConfigFlags.dyx());
	}

	public void RemovePlayerView(LobbyPlayerListView view)
	{
		playerViews.Remove(view);
	}

	/// <summary>
	/// Views receive the name before the ID; the machine context is not passed on.
	/// </summary>
	public void HandlePlayerJoined(int playerId, string playerName, MachineContext machine)
	{
		for (int i = 0; i < playerViews.Count; i++)
		{
			playerViews[i].PlayerJoined(playerName, playerId);
		}
	}

	public void HandlePlayerLeft(int playerId, string playerName)
	{
		for (int i = 0; i < playerViews.Count; i++)
		{
			playerViews[i].PlayerLeft(playerName, playerId);
		}
	}

	public void CloseAll()
	{
		for (int i = 0; i < playerViews.Count; i++)
		{
			playerViews[i].Close();
		}
		SetEnabled(true);
		// The current handler runs before the swap, so the no-op only affects later calls.
		resetHandler();
		if (cachedClosedReset == null)
		{
			cachedClosedReset = NoOpClosedReset;
		}
		resetHandler = cachedClosedReset;
		Print.Log(ResourceStrings.DecodeString(-1506148079));
	}

	public void OnFrameworkDestroyed()
	{
		LobbyEvents.RemoveStatusListener(HandlePlayerJoined);
		LobbyEvents.RemoveMessageListener(HandlePlayerLeft);
	}

	private static void NoOpInitialReset()
	{
	}

	private static void NoOpClosedReset()
	{
	}
}
