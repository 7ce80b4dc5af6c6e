/*
 * Listens to ConnectivityNotifier for destroyed-cube notifications. When a notification is marked
 * as a kill, it sends a reliable KillBonusRequest network event through EventDispatcher2, carrying
 * the player id from that notification. It subscribes in OnDependenciesInjected and unsubscribes
 * in OnFrameworkDestroyed, so it needs both the injection and the framework teardown to pair up
 * its registration.
 */
using System;
using Svelto.Context;
using Svelto.IoC;
using Svelto.DataStructures;

internal sealed class KillBonusNotifier : InjectableBehaviour, IWaitForFrameworkDestruction
{
	private ConnectivityNotifier m_provider;

	private PlayerDataRepository m_repository;

	private GameStateService m_locator;

	private EventDispatcher2 m_dispatcher;

	public KillBonusNotifier()
	{
	}

	[Inject]
	public ConnectivityNotifier Provider
	{
		private get
		{
			return this.m_provider;
		}
		set
		{
			this.m_provider = value;
		}
	}

	[Inject]
	public PlayerDataRepository Repository
	{
		private get
		{
			return this.m_repository;
		}
		set
		{
			this.m_repository = value;
		}
	}

	[Inject]
	public GameStateService Locator
	{
		private get
		{
			return this.m_locator;
		}
		set
		{
			this.m_locator = value;
		}
	}

	[Inject]
	internal EventDispatcher2 Dispatcher
	{
		private get
		{
			return this.m_dispatcher;
		}
		set
		{
			this.m_dispatcher = value;
		}
	}

	public void OnDependenciesInjected()
	{
		this.Provider.RegisterOnCubesDestroyed(new Action<int, FasterList<Cube>, bool>(this.OnCubesDestroyed));
	}

	public void OnFrameworkDestroyed()
	{
		this.Provider.UnregisterOnCubesDestroyed(new Action<int, FasterList<Cube>, bool>(this.OnCubesDestroyed));
	}

	private void OnCubesDestroyed(int playerId, FasterList<Cube> cubes, bool isKill)
	{
		// Cube losses that are not kills send nothing, and the destroyed cube list itself is not
		// inspected.
		if (isKill)
		{
			this.RequestKillBonus(this.Locator.GetLocalPlayerId(), playerId);
		}
	}

	private void RequestKillBonus(int localPlayerId, int playerId)
	{
		this.SendKillBonusRequest(playerId);
	}

	private void SendKillBonusRequest(int playerId)
	{
		// The request carries only the player id from the notification, wrapped in ByteValueData.
		this.Dispatcher.SendReliableEvent(NetworkEvents.NetworkEvent.KillBonusRequest, new ByteValueData(playerId));
	}
}
