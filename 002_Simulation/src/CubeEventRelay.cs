/*
 * Relays entity destroyed, moved and state-changed events from injected sources to cube-level
 * subscribers. Any event whose entity makes OwnershipChecker.epn return true is dropped. Each
 * subscriber list starts as a shared static no-op delegate, so the private handlers can invoke it
 * without a null check before anyone subscribes. Source subscriptions are made in
 * OnDependenciesInjected and removed in OnFrameworkDestroyed, so events are only forwarded between
 * those two calls.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.IoC;

internal sealed class CubeEventRelay : InjectableBehaviour, IWaitForFrameworkDestruction
{
	private Action<int, int, int> cubeMovedHandlers;

	private Action<int> cubeDestroyedHandlers;

	private Action<int, int, bool> cubeStateHandlers;

	private ConnectivityNotifier messageBus;

	private GameStateService ownershipChecker;

	private DelayCalculator entityEvents;

	private static Action<int, int, int> cachedMovedHandler;

	private static Action<int> cachedDestroyedHandler;

	private static Action<int, int, bool> cachedStateHandler;

	[Inject]
	public ConnectivityNotifier MessageBus
	{
		private get
		{
			return messageBus;
		}
		set
		{
			messageBus = value;
		}
	}

	[Inject]
	public GameStateService OwnershipChecker
	{
		private get
		{
			return ownershipChecker;
		}
		set
		{
			ownershipChecker = value;
		}
	}

	[Inject]
	internal DelayCalculator EntityEvents
	{
		private get
		{
			return entityEvents;
		}
		set
		{
			entityEvents = value;
		}
	}

	/// <summary>
	/// Each no-op delegate is created once and shared by all instances. Starting every list with
	/// one keeps Invoke from hitting null when nothing else is subscribed.
	/// </summary>
	public CubeEventRelay()
	{
		if (cachedMovedHandler == null)
		{
			cachedMovedHandler = IgnoreCubeMoved;
		}
		cubeMovedHandlers = cachedMovedHandler;
		if (cachedDestroyedHandler == null)
		{
			cachedDestroyedHandler = IgnoreCubeDestroyed;
		}
		cubeDestroyedHandlers = cachedDestroyedHandler;
		if (cachedStateHandler == null)
		{
			cachedStateHandler = IgnoreCubeState;
		}
		cubeStateHandlers = cachedStateHandler;
	}

	/// <summary>
	/// Synchronized takes a lock on the instance, so concurrent add and remove calls cannot lose
	/// updates to the combined delegate.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCubeMovedHandler(Action<int, int, int> handler)
	{
		cubeMovedHandlers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCubeMovedHandler(Action<int, int, int> handler)
	{
		cubeMovedHandlers -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCubeDestroyedHandler(Action<int> handler)
	{
		cubeDestroyedHandlers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCubeDestroyedHandler(Action<int> handler)
	{
		cubeDestroyedHandlers -= handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCubeStateHandler(Action<int, int, bool> handler)
	{
		cubeStateHandlers += handler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCubeStateHandler(Action<int, int, bool> handler)
	{
		cubeStateHandlers -= handler;
	}

	/// <summary>
	/// Wires the three source events to this relay's private handlers; each registration is undone
	/// by the matching call in OnFrameworkDestroyed.
	/// </summary>
	public void OnDependenciesInjected()
	{
		MessageBus.dhz(OnEntityDestroyed);
		EntityEvents.gdt(OnEntityMoved);
		EntityEvents.gdr(OnEntityStateChanged);
	}

	private void OnEntityStateChanged(int sourceId, int targetId, int value)
	{
		// The boolean passed on is the result of epn for the source entity, not for the target.
		if (!OwnershipChecker.epn(targetId))
		{
			cubeStateHandlers.Invoke(targetId, value, OwnershipChecker.epn(sourceId));
		}
	}

	private void OnEntityMoved(int entityId, int value)
	{
		if (!OwnershipChecker.epn(entityId))
		{
			// The single value is passed as both the second and the third argument of the
			// three-int moved handler.
			cubeMovedHandlers.Invoke(entityId, value, value);
		}
	}

	private void OnEntityDestroyed(int entityId)
	{
		if (!OwnershipChecker.epn(entityId))
		{
			cubeDestroyedHandlers.Invoke(entityId);
		}
	}

	public void OnFrameworkDestroyed()
	{
		MessageBus.dia(OnEntityDestroyed);
		EntityEvents.gdu(OnEntityMoved);
		EntityEvents.gds(OnEntityStateChanged);
	}

	private static void IgnoreCubeMoved(int entityId, int first, int second)
	{
	}

	private static void IgnoreCubeDestroyed(int entityId)
	{
	}

	private static void IgnoreCubeState(int entityId, int value, bool owned)
	{
	}
}
