/*
 * Repairs a machine's damaged cubes in a timed sequence. After injection it fetches a map from
 * grid key to current health. StartRepairing, fired once by SceneEvents, turns each entry into a
 * RepairEntry with a darkener. Repair, fired once by loading completion, runs a coroutine that
 * plays each entry's animation and adds its missing health at repairInterval spacing. Each
 * darkener's destroy callback removes its entry, and the last removal completes the repair. A
 * network world switch finishes everything at once.
 */
using Fabric;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class MothershipRepairController : InjectableBehaviour, IWaitForFrameworkDestruction
{
	/// <summary>
	/// Synchronized locks on this instance, so concurrent listener changes don't interleave; the
	/// other three listener methods work the same way.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddRepairStartedListener(Action method)
	{
		this.repairStarted += method;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveRepairStartedListener(Action method)
	{
		this.repairStarted -= method;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddRepairFinishedListener(Action method)
	{
		this.repairComplete += method;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveRepairFinishedListener(Action method)
	{
		this.repairComplete -= method;
	}

	[Inject]
	internal CubeEventHub PartRegistry { private get; set; }

	[Inject]
	internal IServiceRequestFactory RequestFactory { private get; set; }

	[Inject]
	internal ServiceLoadingStarter MothershipEvents { private get; set; }

	[Inject]
	internal ConfigFlags GameplayState { private get; set; }

	[Inject]
	internal FrameworkEvents SceneEvents { private get; set; }

	public void SetHealthBarView(MothershipHealthBarView value)
	{
		this.mothershipHealthBarView = value;
	}

	private MothershipHealthBarView GetHealthBarView()
	{
		return this.mothershipHealthBarView;
	}

	public void SetRepairTimerDisplay(RepairTimerDisplay value)
	{
		this.repairTimerDisplay = value;
	}

	private RepairTimerDisplay GetRepairTimerDisplay()
	{
		return this.repairTimerDisplay;
	}

	public bool IsRepairing()
	{
		return this.isRepairing;
	}

	private void SetRepairing(bool value)
	{
		this.isRepairing = value;
	}

	public void Initialize(float repairTime, Material laserShader, float durationOffset, float laserDuration)
	{
		this.repairTime = repairTime;
		this.durationOffset = durationOffset;
		this.laserDuration = laserDuration;
	}

	public void OnDependenciesInjected()
	{
		// The fetch answer fills unrepairedEnemyCubes, which StartRepairing reads, so it must
		// arrive before SceneEvents fires.
		this.GetUnrepairedCubes();
		this.SceneEvents.Subscribe(new Action(this.StartRepairing));
		this.MothershipEvents.AddCompletionListener(new Action(this.Repair));
	}

	public void OnFrameworkDestroyed()
	{
		this.SceneEvents.Unsubscribe(new Action(this.StartRepairing));
		this.MothershipEvents.RemoveCompletionListener(new Action(this.Repair));
		this.GameplayState.NetworkWorldSwitchingEvent -= new Action(this.ForceInstantRepair);
	}

	private void ForceInstantRepair()
	{
		// The handler unsubscribes itself, so it runs once. Entries from currentCube onward, the
		// ones the coroutine hasn't reached yet, are finished instantly.
		this.GameplayState.NetworkWorldSwitchingEvent -= new Action(this.ForceInstantRepair);
		this.GetHealthBarView().InstantRepair();
		this.RepairComplete();
		while (this.currentCube != null)
		{
			this.currentCube.Value.GetDarkener().InstantRepair();
			this.currentCube = this.currentCube.Next;
		}
		this.unrepairedList.Clear();
	}

	private void GetUnrepairedCubes()
	{
		IFetchCommand serviceRequest = this.RequestFactory.Create<IFetchCommand>();
		serviceRequest.SetAnswer(new ServiceAnswer<UintLookup>(delegate(UintLookup a)
		{
			this.unrepairedEnemyCubes = new Dictionary<uint, uint>(a.ItemIdMap);
			if (this.unrepairedEnemyCubes.Count > 0)
			{
				ServiceRequestBase2 serviceRequest2 = this.RequestFactory.Create<ServiceRequestBase2>();
				serviceRequest2.SetAnswer(new ServiceAnswer(new Action<ServiceBehaviour>(this.GetCubesFailed)));
				serviceRequest2.Execute();
			}
		}, new Action<ServiceBehaviour>(this.GetCubesFailed)));
		serviceRequest.Execute();
	}

	private void GetCubesFailed(ServiceBehaviour exception)
	{
		ErrorWindow.ShowStandardErrorWindow(exception);
	}

	private void StartRepairing()
	{
		// isRepairing and the world-switch hook are set only when at least one damaged cube was
		// found.
		this.SceneEvents.Unsubscribe(new Action(this.StartRepairing));
		this.PopulateUnrepairedList(this.unrepairedEnemyCubes);
		if (this.unrepairedList.Count > 0)
		{
			this.SetRepairing(true);
			this.GameplayState.NetworkWorldSwitchingEvent += new Action(this.ForceInstantRepair);
		}
		this.unrepairedEnemyCubes.Clear();
	}

	private void PopulateUnrepairedList(Dictionary<uint, uint> unrepairedEnemyCubes)
	{
		this.unrepairedList = new LinkedList<MothershipRepairController.RepairEntry>();
		foreach (KeyValuePair<uint, uint> keyValuePair in unrepairedEnemyCubes)
		{
			Byte3 t = Byte3.KeyGrid(keyValuePair.Key);
			PlacedMachine spawnedCubeAt = this.PartRegistry.GetSpawnedCubeAt(t);
			Cube cube = spawnedCubeAt.GetTile();
			MachinePartDarkener atomicComponent = spawnedCubeAt.GetView().AddComponent<MachinePartDarkener>();
			// The value is the cube's current health. Example: HealthPoints 100 and value 30 give
			// a heal amount of 70 and a darkener fraction of min(0.3, 0.2) = 0.2.
			float num = Math.Min((float)keyValuePair.Value / (float)cube.HealthPoints, 0.2f);
			atomicComponent.Initialize(this.laserDuration, this.durationOffset, num);
			MothershipRepairController.RepairEntry repairEntry = new MothershipRepairController.RepairEntry();
			repairEntry.SetHealAmount(cube.HealthPoints - (int)keyValuePair.Value);
			repairEntry.SetDarkener(atomicComponent);
			this.unrepairedList.AddLast(repairEntry);
			// The stored node lets RepairTick remove the entry without a search. repairEntry is
			// declared inside the loop, so each callback captures its own entry.
			repairEntry.SetListNode(this.unrepairedList.Last);
			atomicComponent.OnMachinePartDarkenerDestroyed = delegate
			{
				this.RepairTick(repairEntry);
			};
		}
		if (this.unrepairedList.Count > 0)
		{
			// If all lasers fit end to end within repairTime, cubes are spaced one laser apart.
			// Otherwise the last laser starts at repairTime minus laserDuration. Example:
			// repairTime 2, laser 0.5 and 8 cubes give 1.5 / 7, about 0.21.
			if (this.laserDuration * (float)this.unrepairedList.Count < this.repairTime)
			{
				this.repairInterval = this.laserDuration;
			}
			else if (this.unrepairedList.Count > 1)
			{
				this.repairInterval = (this.repairTime - this.laserDuration) / (float)(this.unrepairedList.Count - 1);
			}
			this.PopulateCubeHealthList(unrepairedEnemyCubes);
		}
	}

	private void PopulateCubeHealthList(Dictionary<uint, uint> unrepairedEnemyCubes)
	{
		// A damaged cube counts with its fetched health. Example: two 100-point cubes, one at 30,
		// start the bar at 130 of 200.
		HashSet<Cube> hashSet = this.PartRegistry.GetAllCubes();
		int num = 0;
		int num2 = 0;
		foreach (Cube cube in hashSet)
		{
			uint num3 = Byte3.GridKey(cube.GridPosition.x, cube.GridPosition.y, cube.GridPosition.z);
			uint num4 = (uint)cube.HealthPoints;
			uint num5;
			if (unrepairedEnemyCubes.TryGetValue(num3, out num5))
			{
				num4 = num5;
			}
			num += (int)num4;
			num2 += cube.HealthPoints;
		}
		this.GetHealthBarView().InitializeValues(num, num2);
	}

	private void RepairTick(MothershipRepairController.RepairEntry patchingCube)
	{
		MachinePartDarkener machinePartDarkener = patchingCube.GetDarkener();
		// The no-op callback keeps a later firing from removing this entry again.
		machinePartDarkener.OnMachinePartDarkenerDestroyed = delegate
		{
		};
		patchingCube.GetDarkener().InstantRepair();
		// Health is added here only if the coroutine never played this entry, since the coroutine
		// adds it when it plays the animation.
		if (!patchingCube.GetDarkener().HasAnimationStarted())
		{
			this.GetHealthBarView().AddHealth(patchingCube.GetHealAmount());
		}
		// A removed LinkedListNode's Next is null, so currentCube moves on first; otherwise the
		// coroutine would stop at the removed node.
		if (this.currentCube == patchingCube.GetListNode())
		{
			this.currentCube = this.currentCube.Next;
		}
		this.unrepairedList.Remove(patchingCube.GetListNode());
		if (this.unrepairedList.Count == 0)
		{
			this.RepairComplete();
		}
	}

	private void Repair()
	{
		this.MothershipEvents.RemoveCompletionListener(new Action(this.Repair));
		// StartRepairing must have built the list before this runs; the count check keeps the
		// coroutine from starting on an empty list.
		if (this.unrepairedList.Count > 0)
		{
			this.JumpInTime();
		}
	}

	private void JumpInTime()
	{
		TaskRunner.Instance.Run(this.JumpToPatchingCubes(this.repairTime, delegate
		{
			this.GetRepairTimerDisplay().gameObject.SetActive(true);
			this.repairStarted();
		}, delegate
		{
		}));
	}

	private void RepairComplete()
	{
		this.SetRepairing(false);
		EventManager.Instance.PostEvent("RepairingFinished", EventAction.PlaySound, null, null);
		EventManager.Instance.PostEvent("MothershipRepairContinuous", EventAction.StopSound, null, null);
		this.GetRepairTimerDisplay().gameObject.SetActive(false);
		this.repairComplete();
	}

	private IEnumerator JumpToPatchingCubes(float duration, Action onBeginRepair, Action onEndlyRepair)
	{
		onBeginRepair();
		EventManager.Instance.PostEvent("MothershipRepairContinuous", EventAction.PlaySound, null, null);
		this.currentCube = this.unrepairedList.First;
		float timer = 0f;
		// The first entry is repaired at once. After that, floor(timer / repairInterval) entries
		// start each frame and their intervals are subtracted from the timer. Example: interval
		// 0.2 and a 0.5 second frame start two entries and carry 0.1 over.
		this.GetHealthBarView().AddHealth(this.currentCube.Value.GetHealAmount());
		this.currentCube.Value.GetDarkener().PlayRepairAnimation();
		this.currentCube = this.currentCube.Next;
		while (this.currentCube != null)
		{
			timer += Time.deltaTime;
			int num = Mathf.FloorToInt(timer / this.repairInterval);
			int num2 = 0;
			while (num2 < num && this.currentCube != null)
			{
				this.GetHealthBarView().AddHealth(this.currentCube.Value.GetHealAmount());
				this.currentCube.Value.GetDarkener().PlayRepairAnimation();
				this.currentCube = this.currentCube.Next;
				num2++;
			}
			if (num > 0)
			{
				timer -= (float)num * this.repairInterval;
			}
			yield return null;
		}
		onEndlyRepair();
	}

	private float repairTime = 2f;

	private float durationOffset;

	private float laserDuration;

	private float repairInterval;

	private LinkedList<MothershipRepairController.RepairEntry> unrepairedList;

	/// <summary>
	/// The next entry the coroutine will start; entries before it have already been played.
	/// </summary>
	private LinkedListNode<MothershipRepairController.RepairEntry> currentCube;

	private Dictionary<uint, uint> unrepairedEnemyCubes;

	private Action repairStarted = delegate
	{
	};

	private Action repairComplete = delegate
	{
	};

	private MothershipHealthBarView mothershipHealthBarView;

	private RepairTimerDisplay repairTimerDisplay;

	private bool isRepairing;

	/// <summary>
	/// Pairs a darkener with its heal amount (full health minus current health) and with its own
	/// node in unrepairedList.
	/// </summary>
	private sealed class RepairEntry
	{
		public MachinePartDarkener GetDarkener()
		{
			return this.darkener;
		}

		public void SetDarkener(MachinePartDarkener value)
		{
			this.darkener = value;
		}

		public LinkedListNode<MothershipRepairController.RepairEntry> GetListNode()
		{
			return this.listNode;
		}

		public void SetListNode(LinkedListNode<MothershipRepairController.RepairEntry> value)
		{
			this.listNode = value;
		}

		public int GetHealAmount()
		{
			return this.healAmount;
		}

		public void SetHealAmount(int value)
		{
			this.healAmount = value;
		}

		private MachinePartDarkener darkener;

		private LinkedListNode<MothershipRepairController.RepairEntry> listNode;

		private int healAmount;
	}
}
