/*
 * Draws players on a minimap from their world positions. After injection it listens for player
 * registration and removal, radar events and spot events. Registering the local player sends base
 * positions to the view and starts UpdateLoop, which moves the local sprite on each step and
 * recomputes visibility and sprites of all remote players on every tenth step. Remote visibility
 * comes from per-player flags set by these events and by AddSpotCount and SetPlayerFlagged.
 * SetMinimapView, SetSimulationCamera, SetBounds and any SetBasePosition must run before the local
 * player registers, because registration and the loop use them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Stats;
using Svelto.Ticker.Legacy;
using Svelto.Tasks;
using Svelto.Tasks.Enumerators;
using Type;
using UnityEngine;

internal sealed class MinimapRadarController : InjectableBehaviour
{
	private MinimapView minimapView;

	private Svelto.Tasks.TaskRoutine updateTask;

	private SimulationCamera simulationCamera;

	private Vector3 boundsMin;

	private Vector3 boundsMax;

	private bool hasBounds;

	private Vector3? primaryBasePosition;

	private Vector3? secondaryBasePosition;

	private Texture mapTexture;

	/// <summary>
	/// Remote player ids in registration order, kept in step with the keys of players so that the
	/// update loop can index both.
	/// </summary>
	private List<int> playerIds;

	private Dictionary<int, MinimapRadarController.PlayerState> players;

	/// <summary>
	/// Once the local player is removed, later remote removals are ignored because all remote state
	/// was already cleared.
	/// </summary>
	private bool localPlayerRemoved;

	private Action<float> onTick;

	private GameStateService playerInfo;

	private RadarEventHub radarEvents;

	private StatusBroadcaster playerEvents;

	private ConnectivityNotifier matchEvents;

	private SpottedEnemyTracker spotEvents;

	private MinimapRadarController.PlayerState localPlayer;

	private List<CubeEnemyRadar> radars;

	/// <summary>
	/// The local player's radar with the largest range; only this radar's enter and leave events
	/// change isClosest.
	/// </summary>
	private CubeEnemyRadar bestRadar;

	private static Action<float> emptyTickHandler;

	public MinimapRadarController()
	{
		this.playerIds = new List<int>();
		this.players = new Dictionary<int, MinimapRadarController.PlayerState>();
		this.radars = new List<CubeEnemyRadar>();
		if (MinimapRadarController.emptyTickHandler == null)
		{
			MinimapRadarController.emptyTickHandler = new Action<float>(MinimapRadarController.IgnoreTick);
		}
		this.onTick = MinimapRadarController.emptyTickHandler;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddTickListener(Action<float> listener)
	{
		this.onTick = (Action<float>)Delegate.Combine(this.onTick, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveTickListener(Action<float> listener)
	{
		this.onTick = (Action<float>)Delegate.Remove(this.onTick, listener);
	}

	[Svelto.IoC.Inject]
	public GameStateService PlayerInfo
	{
		private get
		{
			return this.playerInfo;
		}
		set
		{
			this.playerInfo = value;
		}
	}

	[Svelto.IoC.Inject]
	public RadarEventHub RadarEvents
	{
		private get
		{
			return this.radarEvents;
		}
		set
		{
			this.radarEvents = value;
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
	public SpottedEnemyTracker SpotEvents
	{
		private get
		{
			return this.spotEvents;
		}
		set
		{
			this.spotEvents = value;
		}
	}

	public void OnDependenciesInjected()
	{
		this.PlayerEvents.AddStatusListener(new Action<int, string, MachineContext>(this.OnPlayerRegistered));
		this.MatchEvents.dhz(new Action<int>(this.OnPlayerRemoved));
		this.RadarEvents.AddRadarAddedListener(new Action<int, CubeEnemyRadar>(this.OnRadarAdded));
		this.RadarEvents.AddRadarChangedListener(new Action<int, bool, CubeEnemyRadar>(this.OnRadarChanged));
		this.RadarEvents.AddRadarEnteredListener(new Action<int, CubeEnemyRadar>(this.OnRadarEntered));
		this.RadarEvents.AddRadarLeftListener(new Action<int, CubeEnemyRadar>(this.OnRadarLeft));
		this.SpotEvents.AddSpottedListener(new Action<int>(this.OnPlayerSpotted));
		// Lost events clear spotted only for tracked remote players; PlayerState is a class, so
		// changing the fetched entry changes the stored one.
		this.SpotEvents.AddLostListener(delegate(int playerId)
		{
			if (!this.PlayerInfo.epn(playerId) && this.players.ContainsKey(playerId))
			{
				MinimapRadarController.PlayerState player = this.players[playerId];
				player.spotted = false;
			}
		});
	}

	private void OnRadarLeft(int playerId, CubeEnemyRadar radar)
	{
		if (!this.PlayerInfo.epn(playerId) && this.players.ContainsKey(playerId))
		{
			MinimapRadarController.PlayerState player = this.players[playerId];
			// Leaving a radar other than the best one does not change isClosest.
			if (radar == this.bestRadar)
			{
				player.isClosest = false;
			}
		}
	}

	private void OnRadarEntered(int playerId, CubeEnemyRadar radar)
	{
		if (!this.PlayerInfo.epn(playerId) && this.players.ContainsKey(playerId))
		{
			MinimapRadarController.PlayerState player = this.players[playerId];
			if (radar == this.bestRadar)
			{
				player.isClosest = true;
			}
		}
	}

	private void OnPlayerSpotted(int playerId)
	{
		if (!this.PlayerInfo.epn(playerId) && this.players.ContainsKey(playerId))
		{
			MinimapRadarController.PlayerState player = this.players[playerId];
			player.spotted = true;
			// The player is marked spotted either way, but the ping is skipped when ern returns
			// true.
			if (!this.PlayerInfo.ern(playerId))
			{
				this.minimapView.PingSpottedPlayer(playerId);
			}
		}
	}

	public void SetMinimapView(MinimapView view)
	{
		this.minimapView = view;
	}

	public void SetSimulationCamera(SimulationCamera camera)
	{
		this.simulationCamera = camera;
	}

	/// <summary>
	/// Base positions are only stored here; they reach the view when the local player registers,
	/// mapped with the bounds that are current at that time.
	/// </summary>
	public void SetBasePosition(Vector3 position, bool isPrimary)
	{
		if (isPrimary)
		{
			this.primaryBasePosition = new Vector3?(position);
			return;
		}
		this.secondaryBasePosition = new Vector3?(position);
	}

	public void SetBounds(Vector3 min, Vector3 max)
	{
		this.boundsMin = min;
		this.boundsMax = max;
		this.hasBounds = true;
	}

	public void SetMapTexture(Texture texture)
	{
		this.mapTexture = texture;
	}

	private void OnPlayerRegistered(int playerId, string name, MachineContext context)
	{
		// epn decides whether the id is handled as the local player or as a remote one.
		if (this.PlayerInfo.epn(playerId))
		{
			this.RegisterLocalPlayer(playerId);
			return;
		}
		this.RegisterRemotePlayer(playerId);
	}

	private void OnPlayerRemoved(int playerId)
	{
		if (this.PlayerInfo.epn(playerId))
		{
			this.UnregisterLocalPlayer(playerId);
			return;
		}
		this.UnregisterRemotePlayer(playerId);
	}

	private void RegisterLocalPlayer(int playerId)
	{
		this.localPlayer = new MinimapRadarController.PlayerState();
		this.localPlayer.playerId = playerId;
		List<CubeAnchor> anchors = this.PlayerInfo.eqs(playerId);
		if (anchors != null && anchors.Count > 0)
		{
			// The body comes from the first anchor only; with no anchors it stays null and the
			// sprite update skips this player.
			this.localPlayer.body = anchors[0].gbv;
		}
		this.minimapView.RegisterMainPlayer();
		if (this.primaryBasePosition != null)
		{
			this.minimapView.SetBasePosition(this.WorldToMap(this.primaryBasePosition.Value), true);
		}
		if (this.secondaryBasePosition != null)
		{
			this.minimapView.SetBasePosition(this.WorldToMap(this.secondaryBasePosition.Value), false);
		}
		// The loop starts only here, so remote sprites are not updated until the local player has
		// registered.
		this.updateTask = TaskRunner.Instance.CreateTask(this.UpdateLoop());
		this.updateTask.Start();
		this.minimapView.OnInitialGuiDisabled();
	}

	private void UnregisterLocalPlayer(int playerId)
	{
		this.minimapView.UnregisterMainPlayer();
		if (this.updateTask != null)
		{
			this.updateTask.Stop();
		}
		this.HideMinimap();
		// All remote players are dropped from both collections and from the view, and
		// localPlayerRemoved then blocks any further per-player removals.
		this.players.Clear();
		foreach (int id in this.playerIds)
		{
			this.minimapView.UnregisterPlayer(id);
		}
		this.playerIds.Clear();
		this.localPlayerRemoved = true;
	}

	private void HideMinimap()
	{
		this.minimapView.gameObject.SetActive(false);
	}

	private void OnRadarAdded(int playerId, CubeEnemyRadar radar)
	{
		// Only the local player's radars are tracked; a strictly larger range replaces the best
		// radar, so on a tie the earlier one stays.
		if (this.PlayerInfo.epn(playerId))
		{
			this.radars.Add(radar);
			if (this.bestRadar == null || radar.GetRange() > this.bestRadar.GetRange())
			{
				this.bestRadar = radar;
			}
		}
	}

	private void OnRadarChanged(int playerId, bool state, CubeEnemyRadar radar)
	{
		if (this.PlayerInfo.epn(playerId))
		{
			// The radar is removed whatever the state flag says; if it was the best one, a full
			// rescan picks the next.
			this.radars.Remove(radar);
			if (radar == this.bestRadar)
			{
				this.bestRadar = null;
				this.FindBestRadar();
			}
		}
	}

	private void FindBestRadar()
	{
		// Starting from zero means a radar whose range is not positive is never chosen, and an
		// empty list leaves bestRadar null.
		float bestRange = 0f;
		for (int i = 0; i < this.radars.Count; i++)
		{
			float range = this.radars[i].GetRange();
			if (range > bestRange)
			{
				bestRange = range;
				this.bestRadar = this.radars[i];
			}
		}
	}

	public void ApplyMapTexture()
	{
		this.minimapView.SetTexture(this.mapTexture);
	}

	public void Tick(float deltaTime)
	{
		// Forwards to listeners added by AddTickListener; the default no-op means no null check is
		// needed.
		this.onTick(deltaTime);
	}

	private void UnregisterRemotePlayer(int playerId)
	{
		if (this.localPlayerRemoved)
		{
			return;
		}
		this.playerIds.Remove(playerId);
		this.minimapView.UnregisterPlayer(playerId);
		this.players.Remove(playerId);
	}

	private void RegisterRemotePlayer(int playerId)
	{
		this.playerIds.Add(playerId);
		MinimapRadarController.PlayerState player = new MinimapRadarController.PlayerState();
		player.playerId = playerId;
		List<CubeAnchor> anchors = this.PlayerInfo.eqs(playerId);
		if (anchors != null && anchors.Count > 0)
		{
			player.body = anchors[0].gbv;
		}
		// Dictionary.Add throws for an id that is already registered.
		this.players.Add(playerId, player);
		string machineName = string.Empty;
		this.PlayerInfo.epx(playerId, out machineName);
		int currentLevel = MachineCatalog.GetCurrentLevel();
		int machineLevel = MachineCatalog.GetLevelByName(machineName);
		// The last argument is true only when the current level is below the maximum and equals
		// the machine's level; for example current 3, machine 3 and max 5 give true, while current
		// 5 with max 5 gives false.
		this.minimapView.RegisterPlayer(playerId, this.PlayerInfo.ern(playerId), currentLevel != MachineCatalog.GetMaxLevel() && currentLevel == machineLevel);
	}

	[System.Diagnostics.DebuggerHidden]
	private IEnumerator UpdateLoop()
	{
		MinimapRadarController.UpdateLoopState loop = new MinimapRadarController.UpdateLoopState();
		loop.owner = this;
		return loop;
	}

	private void UpdateVisibility(int playerId)
	{
		MinimapRadarController.PlayerState player = this.players[playerId];
		// Precedence: ern true always shows the player, flagged without spotted hides it, and
		// otherwise any of isClosest, a positive spotCount or spotted shows it; for example a
		// flagged player with spotCount 2 who is not spotted stays hidden.
		if (this.PlayerInfo.ern(playerId))
		{
			this.SetVisible(player, true);
			return;
		}
		if (player.flagged && !player.spotted)
		{
			this.SetVisible(player, false);
			return;
		}
		this.SetVisible(player, player.isClosest || player.spotCount > 0 || player.spotted);
	}

	private void UpdateLocalPlayerSprite()
	{
		Rigidbody body = this.localPlayer.body;
		if (body != null)
		{
			Vector2 uv_coordinate = this.WorldToMap(body.worldCenterOfMass);
			Vector3 vector = this.simulationCamera.transform.rotation.eulerAngles;
			// Only yaw is kept: the y angle becomes a negated z rotation and x and y are zeroed,
			// so the sprite turns in the map plane; the body's rotation below is treated the same
			// way.
			vector.z = -vector.y;
			vector.x = (vector.y = 0f);
			Quaternion orientation = Quaternion.Euler(vector);
			vector = body.rotation.eulerAngles;
			vector.z = -vector.y;
			vector.x = (vector.y = 0f);
			Quaternion quaternion = Quaternion.Euler(vector);
			this.minimapView.UpdatePlayerSprite(uv_coordinate, quaternion, orientation);
		}
	}

	private void UpdateRemoteSprite(int playerId)
	{
		MinimapRadarController.PlayerState player = this.players[playerId];
		// Hidden players are not moved, and remote sprites always get an identity rotation.
		if (!player.visible)
		{
			return;
		}
		Rigidbody body = player.body;
		if (body != null)
		{
			Vector2 uv_coordinate = this.WorldToMap(body.worldCenterOfMass);
			this.minimapView.UpdateSprite(playerId, uv_coordinate, Quaternion.identity);
		}
	}

	private Vector2 WorldToMap(Vector3 worldPosition)
	{
		// Normalizes x and z into the bounds, so with x bounds from -100 to 100 a world x of 50
		// maps to 0.75; points outside the bounds fall outside 0 to 1, and zero-width bounds give
		// infinite or NaN results.
		Vector2 zero = Vector2.zero;
		zero.x = (worldPosition.x - this.boundsMin.x) / (this.boundsMax.x - this.boundsMin.x);
		zero.y = (worldPosition.z - this.boundsMin.z) / (this.boundsMax.z - this.boundsMin.z);
		return zero;
	}

	private void SetVisible(MinimapRadarController.PlayerState player, bool visible)
	{
		// The view is told only when visibility changes; becoming visible while spotted also pings
		// the player.
		if (player.visible != visible)
		{
			player.visible = visible;
			this.minimapView.Enable(player.playerId, player.visible);
			if (visible && player.spotted)
			{
				this.minimapView.PingSpottedPlayer(player.playerId);
			}
		}
	}

	public bool IsVisible(int playerId)
	{
		// Unknown ids report false.
		return this.players.ContainsKey(playerId) && this.players[playerId].visible;
	}

	public void Unsubscribe()
	{
		this.PlayerEvents.RemoveStatusListener(new Action<int, string, MachineContext>(this.OnPlayerRegistered));
		this.MatchEvents.dia(new Action<int>(this.OnPlayerRemoved));
		this.RadarEvents.RemoveRadarAddedListener(new Action<int, CubeEnemyRadar>(this.OnRadarAdded));
		this.RadarEvents.RemoveRadarChangedListener(new Action<int, bool, CubeEnemyRadar>(this.OnRadarChanged));
		this.RadarEvents.RemoveRadarEnteredListener(new Action<int, CubeEnemyRadar>(this.OnRadarEntered));
		this.RadarEvents.RemoveRadarLeftListener(new Action<int, CubeEnemyRadar>(this.OnRadarLeft));
	}

	public void AddSpotCount(int playerId, int amount)
	{
		if (this.players.ContainsKey(playerId))
		{
			MinimapRadarController.PlayerState player = this.players[playerId];
			// amount may be negative to lower the count; unknown ids are ignored.
			player.spotCount += amount;
		}
	}

	public void SetPlayerFlagged(int playerId, bool flagged)
	{
		if (this.players.ContainsKey(playerId))
		{
			this.players[playerId].flagged = flagged;
		}
	}

	private static void IgnoreTick(float deltaTime)
	{
	}

	private sealed class PlayerState
	{
		public int playerId;

		public bool visible;

		public bool isClosest;

		public int spotCount;

		public bool flagged;

		public bool spotted;

		public Rigidbody body;

		public PlayerState()
		{
		}
	}

	/// <summary>
	/// Hand-written enumerator for UpdateLoop that never ends on its own; it yields null on each
	/// step until Dispose sets the state to -1.
	/// </summary>
	private sealed class UpdateLoopState : IEnumerator, IDisposable, IEnumerator<object>
	{
		internal int tickCounter;

		internal int index;

		internal int currentId;

		internal int state;

		internal object current;

		internal MinimapRadarController owner;

		public UpdateLoopState()
		{
		}

		object IEnumerator<object>.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.current;
			}
		}

		object IEnumerator.Current
		{
			[System.Diagnostics.DebuggerHidden]
			get
			{
				return this.current;
			}
		}

		public bool MoveNext()
		{
			// State 0 is the first call and resets the counter, 1 is every later step, and any
			// other state, including -1 after Dispose, ends the loop.
			int previousState = this.state;
			this.state = -1;
			switch (previousState)
			{
			case 0:
				this.tickCounter = 0;
				break;
			case 1:
				break;
			default:
				return false;
			}
			// Keeps the counter in the range 0 to 9, so the remote pass runs on steps 1, 11, 21
			// and so on, while the local sprite updates on every step.
			this.tickCounter %= 10;
			this.owner.UpdateLocalPlayerSprite();
			this.index = 0;
			while (this.tickCounter == 0 && this.index < this.owner.playerIds.Count)
			{
				this.currentId = this.owner.playerIds[this.index];
				this.owner.UpdateVisibility(this.currentId);
				this.owner.UpdateRemoteSprite(this.currentId);
				this.index++;
			}
			this.tickCounter++;
			this.current = null;
			this.state = 1;
			return true;
		}

		[System.Diagnostics.DebuggerHidden]
		public void Dispose()
		{
			this.state = -1;
		}

		[System.Diagnostics.DebuggerHidden]
		public void Reset()
		{
			throw new NotSupportedException();
		}
	}
}
