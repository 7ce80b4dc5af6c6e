/*
 * Keeps a blinking jam state for the minimap for each enemy or radar-hacked player who carries
 * radar jammers. AddJammer and RemoveJammer track jammer count and power, radar enter and leave
 * events track enemy radar power, and UpdateAveragePower turns the two sums into on and off
 * durations. A task started on the first machine spawn ticks every state each frame, flips it
 * between on and off and pushes the flag to the minimap controller. IsJammed reads the current
 * phase.
 */
using System.Collections;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

sealed class RadarJammerTracker : InjectableBehaviour, IWaitForFrameworkDestruction
{
    //VARIABLES
    Dictionary<int, JammerState> radarJammers = new Dictionary<int, JammerState>();

    //EVENTS
	TaskRoutine _updateJammers;

    //CACHE
	[Inject] internal GameStateService Teams { private get; set; }
	[Inject] internal MachineSpawner SpawnEvents { private get; set; }
	[Inject] internal MinimapRadarController JamStateSink { private get; set; }
	[Inject] internal RadarEventHub RadarEvents { private get; set; }

    //PUBLIC INTERFACE
    public void OnDependenciesInjected()
    {
		SpawnEvents.AddSpawnListener(new System.Action<GameObject>(OnMachineSpawned));
   		RadarEvents.AddRadarEnteredListener(new System.Action<int, CubeEnemyRadar>(OnEntityConnect));
   		RadarEvents.AddRadarLeftListener(new System.Action<int, CubeEnemyRadar>(OnEntityDisconnect));
    }

    void OnEntityConnect(int playerId, CubeEnemyRadar cube)
    {
		// Enemy radar power is recorded only for players who already have a jammer entry; radar
		// joins that came earlier are not counted.
		if(radarJammers.ContainsKey(playerId))
		{
			JammerState descriptor = radarJammers[playerId];
			descriptor.enemyPowerSum += cube.GetPower();
			UpdateAveragePower(descriptor);
		}
    }

    void OnEntityDisconnect(int playerId, CubeEnemyRadar cube)
    {
		if(radarJammers.ContainsKey(playerId))
		{
			JammerState descriptor = radarJammers[playerId];
			descriptor.enemyPowerSum -= cube.GetPower();
			UpdateAveragePower(descriptor);
		}
    }

    void OnMachineSpawned(GameObject machine)
    {
		// The task is created on the first spawn only, and is kept to be stopped on teardown.
		if (_updateJammers == null)
		{
			_updateJammers = TaskRunner.Instance.CreateTask(UpdateJammers());
			_updateJammers.Start();
		}
    }

    public void AddJammer(int playerId, CubeRadarJammer cube)
    {
		// Allies are skipped unless their radar is hacked.
		if (!Teams.IsAlly(playerId) || Teams.IsRadarHacked(playerId))
		{
			if (radarJammers.ContainsKey(playerId))
			{
				JammerState query = radarJammers[playerId];
				query.count++;
				query.powerSum += cube.GetPower();
				UpdateAveragePower(query);
			}
			else
			{
				// A new state starts in the off phase with elapsed 0, so its first on phase begins
				// after offDuration.
				JammerState jammerState = new JammerState {entityId = playerId, powerSum = cube.GetPower(), count = 1};
				UpdateAveragePower(jammerState);
				radarJammers.Add(playerId, jammerState);
			}
		}
    }

    void UpdateAveragePower(JammerState desc)
    {
		// Jammer power is capped at 54 and radar power at 108; a larger gap makes a longer cycle
		// and shifts the on share. For example, 54 against 0 gives a 20.5 cycle with on share 1.0;
		// equal powers give on 2.975 and off 0.525; 0 against 108 gives a 37.5 cycle with on share
		// 0.
		float jammerPower = Mathf.Min(54f, desc.powerSum);
		float radarPower = Mathf.Min(108f, desc.enemyPowerSum);
		float powerDifference = jammerPower - radarPower;
		float cycleTime = Mathf.Abs(powerDifference) / 54f * 17f + 3.5f;
		float shift = powerDifference * 0.15f / 54f;
		float onPercentage;
		// A zero difference takes the 0.85 base.
		if (shift >= 0f)
			onPercentage = 0.85f + shift;
		else
			onPercentage = 0.3f + shift;
		desc.onDuration = cycleTime * onPercentage;
		desc.offDuration = cycleTime * (1f - onPercentage);
    }

    public void RemoveJammer(int playerId, bool wasActive, CubeRadarJammer cube)
    {
		if (!wasActive || Teams.IsRadarHacked(playerId))
		{
			if (radarJammers.ContainsKey(playerId))
			{
				JammerState query = radarJammers[playerId];
				query.count = query.count - 1;
				query.powerSum -= cube.GetPower();

				// When the last jammer goes, the entry is dropped and the minimap flag cleared,
				// since the tick no longer reaches it.
				if (query.count == 0)
				{
					radarJammers.Remove(playerId);
					JamStateSink.SetPlayerFlagged(playerId, false);
				}
				else
					UpdateAveragePower(query);
			}
		}
    }

    void UpdateDescriptor(JammerState desc)
    {
		desc.elapsed += Time.deltaTime;
		// A phase switches only once elapsed passes its length; then elapsed restarts at 0 and the
		// minimap flag follows the new phase.
		if (desc.isOn && desc.elapsed > desc.onDuration)
		{
			desc.isOn = false;
			JamStateSink.SetPlayerFlagged(desc.entityId, false);
			desc.elapsed = 0f;
		}
		else
		{
			if (!desc.isOn && desc.elapsed > desc.offDuration)
			{
				desc.isOn = true;
				JamStateSink.SetPlayerFlagged(desc.entityId, true);
				desc.elapsed = 0f;
			}
		}
    }

    IEnumerable UpdateJammers()
    {
		// Makes one pass over all states per frame until the task is stopped on teardown.
		while (true)
		{
			foreach (var desc in radarJammers)
				UpdateDescriptor(desc.Value);
			yield return null;
		}
    }

    /// <summary>
    /// False for players without an entry and during the off phase.
    /// </summary>
    public bool IsJammed(int playerId)
    {
    	return (radarJammers.ContainsKey(playerId) && radarJammers[playerId].isOn);
    }

    public void OnFrameworkDestroyed()
    {
		if(_updateJammers != null)
			_updateJammers.Stop();
		SpawnEvents.RemoveSpawnListener(new System.Action<GameObject>(OnMachineSpawned));
		RadarEvents.RemoveRadarEnteredListener(new System.Action<int, CubeEnemyRadar>(OnEntityConnect));
		RadarEvents.RemoveRadarLeftListener(new System.Action<int, CubeEnemyRadar>(OnEntityDisconnect));
    }

    sealed class JammerState
    {
		public int entityId;
		public int count;
		public float onDuration;
		public float offDuration;
		public bool isOn;
		public float elapsed;
		public float powerSum;
		public float enemyPowerSum;
    }
}
