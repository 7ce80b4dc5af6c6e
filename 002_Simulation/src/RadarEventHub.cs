/*
 * Event hub for radar changes: producers call the Raise methods, and each one invokes every
 * listener registered for that event with the player id and the radar. Each event starts as a
 * shared static no-op delegate, so raising with no listeners does nothing and needs no null check.
 * Add and remove methods are synchronized on the instance. Its Tick does no work.
 */
using System;
using System.Runtime.CompilerServices;
using Framework.Tick;
using Stats;

internal sealed class RadarEventHub : ITickable
{
	private Action<int, CubeEnemyRadar> onRadarAdded;

	private Action<int, bool, CubeEnemyRadar> onRadarChanged;

	private Action<int, CubeEnemyRadar> onRadarEntered;

	private Action<int, CubeEnemyRadar> onRadarLeft;

	/// <summary>
	/// Created once, on first construction, and shared by all instances as the starting delegate.
	/// </summary>
	private static Action<int, CubeEnemyRadar> emptyAddedHandler;

	private static Action<int, bool, CubeEnemyRadar> emptyChangedHandler;

	private static Action<int, CubeEnemyRadar> emptyEnteredHandler;

	private static Action<int, CubeEnemyRadar> emptyLeftHandler;

	public RadarEventHub()
	{
		if (RadarEventHub.emptyAddedHandler == null)
		{
			RadarEventHub.emptyAddedHandler = new Action<int, CubeEnemyRadar>(RadarEventHub.IgnoreRadarAdded);
		}
		// The no-op stays in the chain, so the event remains callable after every listener is
		// removed.
		this.onRadarAdded = RadarEventHub.emptyAddedHandler;
		if (RadarEventHub.emptyChangedHandler == null)
		{
			RadarEventHub.emptyChangedHandler = new Action<int, bool, CubeEnemyRadar>(RadarEventHub.IgnoreRadarChanged);
		}
		this.onRadarChanged = RadarEventHub.emptyChangedHandler;
		if (RadarEventHub.emptyEnteredHandler == null)
		{
			RadarEventHub.emptyEnteredHandler = new Action<int, CubeEnemyRadar>(RadarEventHub.IgnoreRadarEntered);
		}
		this.onRadarEntered = RadarEventHub.emptyEnteredHandler;
		if (RadarEventHub.emptyLeftHandler == null)
		{
			RadarEventHub.emptyLeftHandler = new Action<int, CubeEnemyRadar>(RadarEventHub.IgnoreRadarLeft);
		}
		this.onRadarLeft = RadarEventHub.emptyLeftHandler;
	}

	/// <summary>
	/// Synchronized serializes the read-modify-write of the delegate field, so concurrent adds or
	/// removes are not lost.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddRadarAddedListener(Action<int, CubeEnemyRadar> listener)
	{
		this.onRadarAdded = (Action<int, CubeEnemyRadar>)Delegate.Combine(this.onRadarAdded, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveRadarAddedListener(Action<int, CubeEnemyRadar> listener)
	{
		// Delegate.Remove takes out the last matching occurrence, so a listener added twice needs
		// two removes.
		this.onRadarAdded = (Action<int, CubeEnemyRadar>)Delegate.Remove(this.onRadarAdded, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddRadarChangedListener(Action<int, bool, CubeEnemyRadar> listener)
	{
		this.onRadarChanged = (Action<int, bool, CubeEnemyRadar>)Delegate.Combine(this.onRadarChanged, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveRadarChangedListener(Action<int, bool, CubeEnemyRadar> listener)
	{
		this.onRadarChanged = (Action<int, bool, CubeEnemyRadar>)Delegate.Remove(this.onRadarChanged, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddRadarEnteredListener(Action<int, CubeEnemyRadar> listener)
	{
		this.onRadarEntered = (Action<int, CubeEnemyRadar>)Delegate.Combine(this.onRadarEntered, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveRadarEnteredListener(Action<int, CubeEnemyRadar> listener)
	{
		this.onRadarEntered = (Action<int, CubeEnemyRadar>)Delegate.Remove(this.onRadarEntered, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddRadarLeftListener(Action<int, CubeEnemyRadar> listener)
	{
		this.onRadarLeft = (Action<int, CubeEnemyRadar>)Delegate.Combine(this.onRadarLeft, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveRadarLeftListener(Action<int, CubeEnemyRadar> listener)
	{
		this.onRadarLeft = (Action<int, CubeEnemyRadar>)Delegate.Remove(this.onRadarLeft, listener);
	}

	public void RaiseRadarAdded(int playerId, CubeEnemyRadar radar)
	{
		// Listeners run on the caller's thread in order, and one that throws stops the listeners
		// after it.
		this.onRadarAdded(playerId, radar);
	}

	public void RaiseRadarChanged(int playerId, bool state, CubeEnemyRadar radar)
	{
		// The bool is passed through unchanged; MinimapRadarController's handler ignores it.
		this.onRadarChanged(playerId, state, radar);
	}

	public void RaiseRadarEntered(int playerId, CubeEnemyRadar radar)
	{
		this.onRadarEntered(playerId, radar);
	}

	public void RaiseRadarLeft(int playerId, CubeEnemyRadar radar)
	{
		this.onRadarLeft(playerId, radar);
	}

	public void Tick(float time)
	{
	}

	/// <summary>
	/// No-op targets for the default delegates.
	/// </summary>
	private static void IgnoreRadarAdded(int playerId, CubeEnemyRadar radar)
	{
	}

	private static void IgnoreRadarChanged(int playerId, bool state, CubeEnemyRadar radar)
	{
	}

	private static void IgnoreRadarEntered(int playerId, CubeEnemyRadar radar)
	{
	}

	private static void IgnoreRadarLeft(int playerId, CubeEnemyRadar radar)
	{
	}
}
