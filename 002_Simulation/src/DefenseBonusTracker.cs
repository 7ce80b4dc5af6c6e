/*
 * While collecting is on, counts the cubes in each connectivity report, grouped by the report's
 * spawn count and then by cube type ID, and sends them as a defend-the-base bonus request. A send
 * happens on a report flagged as the last, on an online world switch, or when the Tick timer runs
 * out. Each send clears the counts and resets the timer to 10 seconds.
 */
using Framework.Tick;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class DefenseBonusTracker : InjectableBehaviour, ITickable, IWaitForFrameworkDestruction
{
	[Inject]
	internal ConnectivityNotifier Dispatcher { private get; set; }

	[Inject]
	internal GameStateService WorldState { private get; set; }

	[Inject]
	internal IDispatchWorldSwitching WorldSwitching { private get; set; }

	[Inject]
	internal EventDispatcher2 Dispatch { private get; set; }

	public void OnFrameworkDestroyed()
	{
		this.reportedCubes.Clear();
		this.Dispatcher.RemoveCubesListener(new Action<int, FasterList<Cube>, bool>(this.OnUnitsSpawned));
	}

	public void OnDependenciesInjected()
	{
		this.WorldSwitching.OnWorldIsSwitching.Add(this.OnWorldSwitching());
		this.Dispatcher.AddCubesListener(new Action<int, FasterList<Cube>, bool>(this.OnUnitsSpawned));
	}

	public void Tick(float timePoint)
	{
		// The timer starts at 0, so the first Tick with counts sends at once; after that, 10
		// seconds of Tick time must pass.
		if (this.reportedCubeCounts.Count > 0)
		{
			this.timeToSubmitRepairRequest -= timePoint;
			if (this.timeToSubmitRepairRequest <= 0f)
			{
				this.SendRequest();
			}
		}
	}

	public void BeginCollecting()
	{
		this.isCollecting = true;
	}

	public void StopCollecting()
	{
		this.isCollecting = false;
	}

	private void OnUnitsSpawned(int currentSpawnCubesCount, FasterList<Cube> currentSpawnedCubes, bool isTheLastHealthStateToReport)
	{
		if (this.isCollecting)
		{
			this.RecordNewHealthValues(currentSpawnedCubes, currentSpawnCubesCount);
		}
		if (isTheLastHealthStateToReport && this.reportedCubeCounts.Count > 0)
		{
			this.SendRequest();
		}
	}

	private IEnumerator OnWorldSwitching()
	{
		// This check runs when the switching list enumerates the iterator, not when it is added.
		if (!ConfigFlags.IsOffline && this.reportedCubeCounts.Count > 0)
		{
			this.SendRequest();
		}
		yield break;
	}

	private void SendRequest()
	{
		if (this.reportedCubeCounts.Count > 0)
		{
			this.Dispatch.MessageDispatch(NetworkEvents.NetworkEvent.DefendTheBaseBonusRequest, new DefendTheBaseBonusRequest(this.reportedCubeCounts));
		}
		this.reportedCubeCounts.Clear();
		this.timeToSubmitRepairRequest = 10f;
	}

	private void RecordNewHealthValues(FasterList<Cube> currentSpawnedCubes, int currentSpawnCubesCount)
	{
		uint cubeTypeId = 0u;
		for (int i = 0; i < currentSpawnedCubes.Count; i++)
		{
			Cube cube = currentSpawnedCubes[i];
			// Each cube is counted once until framework destruction. Example: two new type 7 cubes
			// in a report with spawn count 5 make reportedCubeCounts[5][7] equal 2.
			if (this.reportedCubes.Add(cube))
			{
				cubeTypeId = cube.GetData().cubeType.ID;
				Dictionary<uint, uint> dictionary = null;
				if (!this.reportedCubeCounts.TryGetValue(currentSpawnCubesCount, out dictionary))
				{
					dictionary = new Dictionary<uint, uint>();
					this.reportedCubeCounts.Add(currentSpawnCubesCount, dictionary);
				}
				if (!dictionary.ContainsKey(cubeTypeId))
				{
					dictionary.Add(cubeTypeId, 0u);
				}
				dictionary[cubeTypeId] += 1u;
			}
		}
	}

	private float timeToSubmitRepairRequest;

	private bool isCollecting;

	private Dictionary<int, Dictionary<uint, uint>> reportedCubeCounts = new Dictionary<int, Dictionary<uint, uint>>();

	private HashSet<Cube> reportedCubes = new HashSet<Cube>();
}
