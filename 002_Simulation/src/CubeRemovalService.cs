/*
 * Removes destroyed cubes from machines and plays their effects. ProcessCubeGroups takes
 * per-machine damage results; for each, cubes with a damage value of 0 become destroyed and the
 * rest damaged, the connected-group finder's result is added, and the cube-count tracker decides
 * whether the machine is still valid. If so only those cubes are deactivated and the chunk
 * updated, otherwise the whole machine is destroyed. Effect prefabs are pooled at framework
 * initialization, and status messages for active machines become lose-target and machine-lost
 * notifications.
 */
using UnityEngine;
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.Context;
using Svelto.ServiceLayer;
using Services.Web;

internal sealed class CubeRemovalService : InjectableBehaviour, Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization
{
	//Cube explosion effect.
	public GameObject destroyEffectPrefab;
	public GameObject sparkEffectPrefab;
	ConnectedGroupFinder _groupFinder = new ConnectedGroupFinder();
	/// <summary>
	/// Static, so shared by every instance; both are cleared at the start of each
	/// RebuildCubeStructure and reused by the steps it calls, so their contents only hold for the
	/// current rebuild.
	/// </summary>
	static FasterList<Cube> _destroyedCubes = new FasterList<Cube>();
	static FasterList<Cube> _damagedCubes = new FasterList<Cube>();

	private TeleportDataHolder _effectsConfig;
	private ConnectivityNotifier _removalHandler;
	private GameStateService _cubeGridRegistry;
	private GameObjectPool _effectPool;
	private CubeCountTracker _connectedCubesFinder;
	private StatusBroadcaster _eventRegistry;
	private DependencyContainer _factory;
	private ContactNotifier _attachmentUpdater;
	private ChunkPhysicsController _reparentingService;
	
	public CubeRemovalService ()
	{
	}
	
	[Svelto.IoC.Inject]
	public TeleportDataHolder EffectsConfig
	{
		private get
		{
			return _effectsConfig;
		}
		
		set
		{
			_effectsConfig = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public ConnectivityNotifier RemovalHandler
	{
		private get
		{
			return _removalHandler;
		}
		
		set
		{
			_removalHandler = value;
		}
	}
	
	[Svelto.IoC.Inject]
	public GameStateService CubeGridRegistry
	{
		private get
		{
			return _cubeGridRegistry;
		}

		set
		{
			_cubeGridRegistry = value;
		}
	}

	[Svelto.IoC.Inject]
	public GameObjectPool EffectPool
	{
		private get
		{
			return _effectPool;
		}

		set
		{
			_effectPool = value;
		}
	}

	[Svelto.IoC.Inject]
	public CubeCountTracker ConnectedCubesFinder
	{
		private get
		{
			return _connectedCubesFinder;
		}

		set
		{
			_connectedCubesFinder = value;
		}
	}

	[Svelto.IoC.Inject]
	public StatusBroadcaster EventRegistry
	{
		private get
		{
			return _eventRegistry;
		}

		set
		{
			_eventRegistry = value;
		}
	}

	[Svelto.IoC.Inject]
	public DependencyContainer Factory
	{
		private get
		{
			return _factory;
		}

		set
		{
			_factory = value;
		}
	}

	[Svelto.IoC.Inject]
	public ContactNotifier AttachmentUpdater
	{
		private get
		{
			return _attachmentUpdater;
		}

		set
		{
			_attachmentUpdater = value;
		}
	}

	[Svelto.IoC.Inject]
	public ChunkPhysicsController ReparentingService
	{
		private get
		{
			return _reparentingService;
		}

		set
		{
			_reparentingService = value;
		}
	}

	public void OnDependenciesInjected ()
	{
		// Paired with the RemoveMessageListener call in OnFrameworkDestroyed.
		EventRegistry.AddMessageListener(OnStatusMessage);
	}
	
	public void OnFrameworkInitialized()
	{
		// Pools 50 debris effects, 50 sparks and 4 machine explosions, each inactive and recycled
		// into EffectPool; only the debris effect also gets a 0.5 s DisableAfterTime, and
		// PreviewEffect and PreviewEffectDestroy pass the same setups to EffectPool.Use.
		EffectPool.Preallocate(destroyEffectPrefab, 50, o => {
			o.SetActive(false);
			AutoRecycleBehaviour poolElem = o.AddComponent<AutoRecycleBehaviour>();
			poolElem.SetPool (EffectPool);
			DisableAfterTime disable = o.AddComponent<DisableAfterTime>();
			disable.life = 0.5f;
		});
		
		EffectPool.Preallocate(sparkEffectPrefab, 50, o =>
		                       {
			o.SetActive(false);
			AutoRecycleBehaviour poolElem = o.AddComponent<AutoRecycleBehaviour>();
			poolElem.SetPool (EffectPool);
		});

		EffectPool.Preallocate(EffectsConfig.explosionPrefab, 4, o =>                                 
                                 {
			o.SetActive(false);
			AutoRecycleBehaviour poolElem = o.AddComponent<AutoRecycleBehaviour>();
			poolElem.SetPool (EffectPool);
		});
	}
	
	public void OnFrameworkDestroyed()
	{
		EventRegistry.RemoveMessageListener(OnStatusMessage);
	}
	
	//Build structure given the set of cubes.
	public bool ProcessCubeGroups(Dictionary<int, DamageResult> mapIDCubeConstructorIDEntries, int cs)
	{
		bool rebuild = false;
		// Null input returns false; otherwise the result is true when at least one key is a
		// machine known to GameStateService, and every entry is rebuilt whatever the result.
		if (mapIDCubeConstructorIDEntries == null)
			return false;

		foreach (KeyValuePair<int, DamageResult> kvp in mapIDCubeConstructorIDEntries)
		{
			int id = kvp.Key;
			if (!rebuild && CubeGridRegistry.HasMachine(id))
				rebuild = true;

			BuildCubeStructure(kvp.Value, cs, id);
		}
		
		return rebuild;
	}

	//Rebuild a cube structure.
	void BuildCubeStructure(DamageResult shipEntry, int scene, int associatedCube)
	{
		RebuildCubeStructure(shipEntry, scene, associatedCube);
	}

	//Rebuild a cube structure.
	void RebuildCubeStructure(DamageResult shipEntry, int scene, int associatedCube)
	{
		CubeEventHub adapter = CubeGridRegistry.GetCubeEventHub(associatedCube);
		// Built-cube count before any removal, later passed to StartChunkUpdate beside the count
		// after removal.
		int health = adapter.AllCurrentlyBuiltCubes().Count;
		//nothing to build.
		if (shipEntry.rigidbody == null)
		{
			return;
		}

		_destroyedCubes.Clear();
		_damagedCubes.Clear();

		foreach (var entry in shipEntry.cubeDamage)
		{
			// A damage entry of 0 marks the cube destroyed; any other value keeps it as damaged.
			if (entry.Value == 0)
				_destroyedCubes.Add(entry.Key);
			else
				_damagedCubes.Add(entry.Key);
		}

		// The first anchor's rigidbody is used for the chunk update and its transform as the
		// machine's base.
		Rigidbody rigidbody = CubeGridRegistry.GetAnchors(associatedCube) [0].rigidbody;
		Transform baseTransform = rigidbody.transform; 

		//No base transform, abort.
		if (baseTransform == null)
		{
			Debug.LogException(new System.Exception(ResourceStrings.DecodeString(-1506109420)));
			return;
		}
		
		FasterList<Cube> unionList = _groupFinder.FindConnected(_destroyedCubes);   
		
		// True when the tracker still reports a valid machine after the replacement; false sends
		// the whole machine to DestroyMachine.
		bool cubeStructureIsRebuilt = UpdateCubeCounts(associatedCube, _destroyedCubes, unionList);

		if (cubeStructureIsRebuilt)
		{
			RemoveDestroyedCubes(scene, associatedCube, adapter, health, rigidbody, baseTransform, unionList, cubeStructureIsRebuilt);
		}
		else
		{
			DestroyMachine(shipEntry, scene, associatedCube, adapter, baseTransform, cubeStructureIsRebuilt);
		}
	}

	void RemoveDestroyedCubes (int cs, int associatedCube, CubeEventHub adapter, int health, Rigidbody rigidbody, Transform baseTransform, FasterList<Cube> unionList, bool cubeStructureIsRebuilt)
	{
		for (int i = 0; i < unionList.Count; i++)
		{
			// Each cube from the connected result has its pending damage folded into applied
			// damage, leaves the damaged list and joins the destroyed list.
			UpdateHealth(unionList[i]);
			
			if (_damagedCubes.Contains(unionList[i]))
				_damagedCubes.Remove(unionList[i]);
			
			_destroyedCubes.Add(unionList[i]);
		}
		
		//Only if we have anything to rebuild.
		if (_destroyedCubes.Count > 0)
		{
			DeactivateCubes(_destroyedCubes, associatedCube);
			SpawnDestructionEffects(_destroyedCubes, associatedCube);
		}
		
		// Runs after DeactivateCubes, so the built-cube count here is the count after removal,
		// compared with the earlier health.
		ReparentingService.StartChunkUpdate(rigidbody, _destroyedCubes, _damagedCubes, associatedCube, adapter.AllCurrentlyBuiltCubes().Count, health);
		
		RemovalHandler.NotifyCubesRemoved(cubeStructureIsRebuilt, cs, associatedCube, baseTransform.parent, _destroyedCubes, _damagedCubes); //associate the cubes
		AttachmentUpdater.UpdateContacts(_destroyedCubes, _damagedCubes, associatedCube); //update the structure
		
		// Applied damage on both lists is reset to 0 only after the chunk update, removal notice
		// and contact update have run.
		for (int i = 0; i < _damagedCubes.Count; i++)
			_damagedCubes[i].appliedDamage = 0;
		
		for (int i = 0; i < _destroyedCubes.Count; i++)
		_destroyedCubes[i].appliedDamage = 0;
	}

	void DestroyMachine (DamageResult shipEntry, int cs, int associatedCube, CubeEventHub adapter, Transform baseTransform, bool cubeStructureIsRebuilt)
	{
		CubeGridRegistry.GetMachineEffects(associatedCube).ReleaseTo(EffectPool);
		SpawnGroupExplosion(shipEntry.rigidbody.worldCenterOfMass);
		
		// The root object is found before the cubes are removed; it is destroyed at the end.
		Transform transf = GameObjectUtils.FindRootObject(baseTransform).transform;
		HashSet<Cube> hashSet = adapter.AllCurrentlyBuiltCubes();
		FasterList<Cube> fullListOfCubes = null;
		if (hashSet.Count > 0)
		{
			// Copies the built cubes into a list before DeactivateCubes removes them through the
			// adapter; with no built cubes the list stays null and that null is passed to
			// NotifyCubesRemoved.
			fullListOfCubes = new FasterList<Cube>(hashSet.Count);
			fullListOfCubes.AddRange(System.Linq.Enumerable.ToArray (hashSet));
			
			for (int i = 0; i < fullListOfCubes.Count; i++)
				UpdateHealth(fullListOfCubes[i]);
			
			DeactivateCubes(fullListOfCubes, associatedCube);
			SpawnDestructionEffects(fullListOfCubes, associatedCube);
		}
		
		RemovalHandler.NotifyCubesRemoved(cubeStructureIsRebuilt, cs, associatedCube, baseTransform.parent, fullListOfCubes, null);
		GameObject.Destroy(transf.gameObject);
	}

	bool UpdateCubeCounts (int associatedCube, FasterList<Cube> cubes, FasterList<Cube> unionList)
	{
		// Must run before IsValidMachine, which judges the counts after the destroyed and
		// connected cubes are replaced.
		ConnectedCubesFinder.ReplaceCubes(associatedCube, cubes, unionList);
		return ConnectedCubesFinder.IsValidMachine(associatedCube);
	}

	public void DeactivateCubes(FasterList<Cube> cubes, int associatedCube)
	{
		CubeEventHub adapter = CubeGridRegistry.GetCubeEventHub(associatedCube);

		for (int i = 0; i < cubes.Count; i++)
		{
			Cube item = cubes[i];
			// Each cube is looked up by positionID, its tile cleared of pending damage, marked
			// Absent and removed from the adapter, its view hidden if present, and its runtime
			// data told it was removed.
			PlacedMachine cubeValue = adapter.GetBuiltCubeColliderValue(item.positionID);
			cubeValue.GetTile().pendingDamage = 0;
			cubeValue.GetTile().state = CubeState.Absent;
			adapter.RemoveCube(cubeValue.GetTile());

			if (cubeValue.GetView() != null)
				cubeValue.GetView().SetActive(false);

			item.GetRuntimeData().OnRemoved();
		}
	}

	public void SpawnDestructionEffects(FasterList<Cube> cubes, int associatedCube)
	{
		int count = cubes.Count;
		if (count == 0)
			return;

		// Example: 30 cubes of which 23 are chassis give sparks on the 7 others and explosions of
		// 10, 10 and 3; 130 cubes use groups of 20, giving explosions at indices 0, 20 … 120 with
		// amount 20 six times, then 10; 1500 cubes give 10 explosions of 150.
		int groupSize = count;
		bool perCubeEffects = false;

		if (count < 50)
		{
			groupSize = 10;
			perCubeEffects = true;
		}
		else if (count < 200)
			groupSize = 20;
		else if (count < 1000)
			groupSize = 100;
		else
			groupSize = count / 10;

		int counter = 0;

		if (perCubeEffects)
		{
			Cube groupStart = null;

			foreach (Cube cube in cubes)
			{
				// Below 50 cubes, non-chassis cubes each get a spark and chassis cubes are batched
				// into explosions at the first cube of each batch.
				if (cube.GetCubeType().category != CubeCategory.Chassis)
					SpawnSparkEffect(cube, associatedCube);
				else
				{
					if (groupStart == null)
						groupStart = cube;

					counter++;

					if (counter == groupSize)
					{
						SpawnExplosionEffect(groupStart, associatedCube, groupSize);
						groupStart = null;
						counter = 0;
					}
				}
			}

			// Emits the leftover batch, smaller than groupSize.
			if (groupStart != null)
				SpawnExplosionEffect(groupStart, associatedCube, counter);
		}
		else
		{
			while (counter < count)
			{
				int amount = Mathf.Min(groupSize, count - counter);
				SpawnExplosionEffect(cubes[counter], associatedCube, amount);
				counter += groupSize;
			}
		}
	}

	void UpdateHealth(Cube item)
	{
		item.appliedDamage += item.pendingDamage;
		item.pendingDamage = 0;
	}
	
	void PreviewEffectDestroy(GameObject o)
	{
		o.SetActive(false);
		AutoRecycleBehaviour poolElem = o.AddComponent<AutoRecycleBehaviour>();
		poolElem.SetPool (EffectPool);
	}
	
	void PreviewEffect(GameObject o)
	{
		o.SetActive(false);
		AutoRecycleBehaviour poolElem = o.AddComponent<AutoRecycleBehaviour>();
		poolElem.SetPool (EffectPool);
		DisableAfterTime disable = o.AddComponent<DisableAfterTime>();
		disable.life = 0.5f;
	}
	
	///Effects
	void SpawnExplosionEffect(Cube cube, int associatedCube, int amount)
	{
		var t = CubeGridRegistry.GetAnchors(associatedCube);
		Transform baseTransform = t[0].rigidbody.transform;
		
		GameObject effect = EffectPool.Use(destroyEffectPrefab, null, PreviewEffect);
		
		effect.SetActive(true);
		
		Transform effectPosition = effect.transform;
		effectPosition.position = GridConversion.TransformLocalPoint(baseTransform, cube.positionID);

		foreach (Transform child in effectPosition)
		{
			if (child.particleSystem != null)
			{
				// Child scale grows linearly with amount; renderer.material gives each renderer
				// its own material copy, so the colour change affects only this effect instance.
				child.localScale = Vector3.one * (GetScaleMultiplier(amount)) * 0.6666f;
				Material material = child.particleSystem.renderer.material;
				material.SetColor("_Color", cube.colour);
				child.particleSystem.Emit(amount);
			}
		}
	}
	
	void SpawnSparkEffect(Cube cube, int associatedCube)
	{
		var t = CubeGridRegistry.GetAnchors(associatedCube);
		Transform baseTransform = t[0].rigidbody.transform;
		GameObject effect = EffectPool.Use(sparkEffectPrefab, null, PreviewEffectDestroy);
		
		effect.SetActive(true);
		
		Transform effectPosition = effect.transform;
		effectPosition.position = baseTransform.position + baseTransform.rotation * GridConversion.ByteToWorldPosition(cube.positionID);
		
		ParticleSystem systemParticle = effect.particleSystem;
		// Simulate with restart true rewinds the pooled system before Play, so a reused spark
		// starts from its beginning.
		systemParticle.Simulate(0,true, true);
		systemParticle.Play(true);
	}
	
	float GetScaleMultiplier(float bounds)
	{
		return bounds / 715094144;
	}
	
	public GameObject SpawnGroupExplosion(Vector3 point)
	{
		GameObject effect = EffectPool.Use(EffectsConfig.explosionPrefab, null, PreviewEffectDestroy);
		effect.transform.position = point;
		
		effect.SetActive(true);
		
		ParticleSystem psys = effect.particleSystem;
		psys.Simulate(0,true, true);
		psys.Play(true);
		return effect;
	}

	void OnStatusMessage(int scene, string message)
	{
		// Messages for machines that are not active are ignored.
		if (CubeGridRegistry.IsMachineActive(scene))
			HandleCubeConstructorDestroy(scene, message);
	}
	
	void HandleCubeConstructorDestroy(int scene, string message)
	{
		// LoseTargetCommand runs only while the machine object still exists; NotifyMachineLost is
		// sent either way.
		if (CubeGridRegistry.GetMachineObject(scene) != null)
		{
			LoseTargetCommand build = Factory.Build<LoseTargetCommand>(new object[] { scene });
			build.Execute();
		}
		
		RemovalHandler.NotifyMachineLost(scene, message);
	}
}
