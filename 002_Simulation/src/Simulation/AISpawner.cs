/*
 * Spawns AI machines from leveled bot lists and stops spawning once NumberAIMachinesActive minds
 * are registered. Each frame, Update refills the pending list from the current level, dropping
 * bots the game state reports dead, and then counts down the spawn slots. When a slot reaches
 * zero, it spawns a random pending bot at a random path node if the active count allows.
 * SpwanAIMachine rebuilds the bot's prefab as a live machine, attaches an AIMind and an input
 * binding, places the machine at the node facing the next node, and equips its weapons. Earned
 * RoboPoints advance the level, and a destroyed mind rearms a slot through FreeSpawnSlot.
 */
using UnityEngine;
using System.Collections.Generic;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using System;

namespace Simulation
{
    using Framework.Tick;

    public sealed class AISpawner : MonoBehaviour
    {
        [Inject]
        internal ICubeCatalog CubeCatalog { private get; set; }
        [Inject]
        internal ISimulationCubeFactory CubeFactory { private get; set; }
        [Inject]
        internal AIMindFactory SpawnRegistry { private get; set; }

        [Inject]
        internal DependencyContainer Resolver { private get; set; }

        [Inject]
        internal CubeWeightTracker RobotPoints { private get; set; }

        [Inject]
        internal GameStateService MachineLimit { private get; set; }
        
        [Inject]
        internal MonoBehaviourFactory BehaviourFactory { private get; set; }
        [Inject]
        internal GameObjectPool PartPool { private get; set; }
        [Inject]
        internal CubeTypeService PartMapper { private get; set; }

        [Inject]
        internal ITicker Ticker { private get; set; }

        public KinematicAIInfo kinematicAIInfo;
        public ToggleKinematicInfo toggleKinematicInfo;

        /// <summary>
        /// This also sets the number of spawn slots. It is read once in Awake, so changing it later
        /// does not resize them.
        /// </summary>
        public int NumberAIMachinesActive = 2;
        public List<AISpawnLevel> AISpawnLeveled = new List<AISpawnLevel>();

        public float SpawnInterval = 1;
        public float TotalLifeTime = 60;
        public float RespawnAfterStuckTime = 10;
        public float StuckThreshold = 0.4f;

        /// <summary>
        /// Each slot holds one countdown. A positive value counts down in Update, and zero or below
        /// marks the slot idle until FreeSpawnSlot rearms it.
        /// </summary>
        float[] _spawnSlots;

        /// <summary>
        /// Bots of the current level still waiting to spawn. The list is refilled from the level
        /// when it empties and is replaced when the level changes.
        /// </summary>
        List<AIBot> notSpawned = new List<AIBot>();

        int _currentSpawnLevel = 0;
        int _numRoboPoints = 0;

        /// <summary>
        /// Each AIMind calls this from OnDestroy. Only the first idle slot is rearmed, and if every
        /// slot is still counting down, nothing changes.
        /// </summary>
        public void FreeSpawnSlot()
        {            
            for (int i = 0; i < _spawnSlots.Length; i++)
            {
                //first free of the spawn slots
                if (_spawnSlots[i] <= 0)
                {
                    _spawnSlots[i] = SpawnInterval;
                    break;
                }
            }
        }

        void Awake() 
        {            
            _spawnSlots = new float[NumberAIMachinesActive];
            for (int i = 0; i < _spawnSlots.Length; i++)
            {
                // A tiny positive start makes every slot fire almost at once, on the first running
                // frame, instead of waiting SpawnInterval.
                _spawnSlots[i] = 0.001f;
            }
        }

        void Start()
        {
            RobotPoints.AddCountListener(OnEarnRoboPoints);
        }

        void Update()
        {
            // While spawning is disabled or the game is not running, nothing counts down, so every
            // slot keeps its value.
            if (ConfigFlags.IsSpawningDisabled()) return;

            if (!MachineLimit.IsGameRunning())
                return;

            int index, i, indexIncludingPreviousLevels;
            AIBot aiBot = null;

            indexIncludingPreviousLevels = 0;
            // The refill happens once the pending list is empty, either because every pending bot
            // spawned or because a level change cleared it.
            if (notSpawned.Count == 0)
            {
                notSpawned.AddRange(AISpawnLeveled[_currentSpawnLevel].SpawnableAI);

                for (index = 0; index < notSpawned.Count; index++)
                {
                    aiBot = notSpawned[index];

                    // A bot's global index is its position in this level plus the sizes of all
                    // earlier levels. With level sizes 3 and 4 and current level 1, the bot at
                    // position 2 gets index 5. IndexOf returns the first match, so a bot listed
                    // twice in a level shares one index.
                    indexIncludingPreviousLevels = AISpawnLeveled[_currentSpawnLevel].SpawnableAI.IndexOf(aiBot);

                    for (int level = 0; level < _currentSpawnLevel; level++)
                    {
                        indexIncludingPreviousLevels += AISpawnLeveled[level].SpawnableAI.Count;
                    }

                    if (MachineLimit.IsAIDead(indexIncludingPreviousLevels))
                    {
                        // Decrementing index after RemoveAt stops the following bot, which shifts
                        // into this position, from being skipped.
                        notSpawned.RemoveAt(index--);
                    }
                }
            }

            // This counts bots spawned during this frame. A new AIMind registers in its Start,
            // which runs later, so GetMindCount does not include them yet.
            uint currentConcurrentlySpawning = 0;

            for (i = 0; i < _spawnSlots.Length; i++)
            {
                if (_spawnSlots[i] <= 0)
                    continue;

                // Only slots still counting down are decremented, and the spawn check runs on the
                // frame the countdown crosses zero.
                _spawnSlots[i] -= Time.deltaTime;

                if (_spawnSlots[i] <= 0 && notSpawned.Count > 0 && (SpawnRegistry.GetMindCount() + currentConcurrentlySpawning) < NumberAIMachinesActive)
                {

                    // The int overload of Random.Range excludes the upper bound, so the pick is
                    // always a valid index into the pending list.
                    int spawnAIIndex = UnityEngine.Random.Range(0, notSpawned.Count);

                    PathNode node = SpawnRegistry.PickRandomNode(notSpawned[spawnAIIndex].LargeMachine);

                    // Without a node, the bot stays in the pending list.
                    if (node != null)
                    {
                        aiBot = notSpawned[spawnAIIndex];

                        // This is the position within the current level only. GetIndex adds the
                        // counts of the earlier levels.
                        indexIncludingPreviousLevels = AISpawnLeveled[_currentSpawnLevel].SpawnableAI.IndexOf(aiBot);

                        SpwanAIMachine(aiBot, node, indexIncludingPreviousLevels);
                        notSpawned.RemoveAt(spawnAIIndex);
                        currentConcurrentlySpawning++;
                    }
                }
            }                       
        }

        void SpwanAIMachine(AIBot aiBot, PathNode spawnFrom, int indexIncludingPreviousLevels)
        {
            MachineContext aiMachineDescriptor;
            int numCubes;
            CubeInstance[] cubeInstances;
            Cube[] cubeMementos;
            CubeTypeID cubeTypeID;
            Transform transform;
            AIMind machineMind;
            int aiIndex;

            Cube mind = null;

            aiMachineDescriptor = new MachineContext();

            // Passing true includes inactive children, so disabled parts of the prefab are built
            // too.
            cubeInstances = aiBot.Machine.GetComponentsInChildren<CubeInstance>(true);
            cubeMementos = new Cube[cubeInstances.Length];

            for (numCubes = 0; numCubes < cubeInstances.Length; numCubes++)
            {
                cubeTypeID = CubeCatalog.GetCubeType(cubeInstances[numCubes].gameObject);
                // Each prefab part becomes a Cube snapshot carrying its type's cube data, its grid
                // position and a rotation index taken from its transform.
                cubeMementos[numCubes] = new Cube(cubeInstances[numCubes], CubeCatalog.CubeTypeDataOf(cubeTypeID).cubeData, (Byte3)GridConversion.ToGridPosition(cubeInstances[numCubes].transform.position), AnchorPoint.RotationToIndex(cubeInstances[numCubes].transform.rotation));
                cubeMementos[numCubes].sourceData = PartMapper.GetCubeIntAttributeA(cubeTypeID);
                cubeMementos[numCubes].sourceExtendedData = PartMapper.GetCubeIntAttributeB(cubeTypeID);
                cubeMementos[numCubes].spawnableExtendedData = PartMapper.GetCubeIntAttributeA(cubeTypeID);
            }

            aiIndex = GetIndex(indexIncludingPreviousLevels);

            aiMachineDescriptor.model = MachineModel.FromCubeSnapshots(cubeMementos);

            MachineBuilder strategy = new MachineBuilder(CubeFactory, CubeCatalog, PartMapper);
            aiMachineDescriptor.machineData = new BlockGrid();

            ConnectionGraphWalker machineAssemblyDescriptor;

            // The builder fills machineData, and the loop below looks up each part's object there
            // by grid position.
            machineAssemblyDescriptor = strategy.BuildMachine(aiMachineDescriptor.model.GetCubeList(), aiMachineDescriptor.machineData, ref aiMachineDescriptor.isReady);

            SetAIBillboardData(aiBot);

            FasterList<CubeEntry> cubeEntries = new FasterList<CubeEntry>();
            aiMachineDescriptor.spawnPoints = new FasterList<Transform>();

            aiMachineDescriptor.cubes = machineAssemblyDescriptor.Walk();

            GameObject machinePartObject;
            foreach (Cube cube in aiMachineDescriptor.cubes)
            {
                machinePartObject = aiMachineDescriptor.machineData.GetObject(cube.gridPosition);

                transform = machinePartObject.transform;

                cubeEntries.Add(new CubeEntry(transform, cube));
                aiMachineDescriptor.spawnPoints.Add(transform);

                // A part whose type has bool attribute A becomes the mind cube and the machine
                // root. If several parts match, the last one walked wins.
                if (PartMapper.GetCubeBoolAttributeA(cube.GetPersistentData().cubeType))
                {
                    mind = cube;
                    aiMachineDescriptor.machineRoot = transform;
                }

                // Every part except chassis parts gets a darkener.
                if (cube.GetPersistentData().category != CubeCategory.Chassis)
                {
                    var darkener = machinePartObject.AddComponent<MachinePartDarkener>();
                    darkener.Initialize();
                }

                // This runs per part, before the collider layer is queried further down.
                SetLayersForCube(transform);                
            }

            Vector3 sizeBBox = Vector3.zero;
            // Index 0 holds the minimum corner and index 1 the maximum corner, matching how the
            // subtraction below and the height offset later use them.
            Vector3[] boundingBoxMinMax = GridConversion.GetTransformBounds(aiMachineDescriptor.spawnPoints);
            for (int dim = 0; dim < 3; dim++)
            {
                sizeBBox[dim] = boundingBoxMinMax[1][dim] - boundingBoxMinMax[0][dim];
                if (sizeBBox[dim] <= 0) sizeBBox[dim] = 1;
            }

            Vector3 spawnPos = spawnFrom.position;

            // This asks for Layers.AIColliders, which SetLayersForCube has just assigned to every
            // part's colliders, so the layer loop must run first.
            Transform[] pool = machineAssemblyDescriptor.connection.GetLayerTransforms(Layers.AIColliders, 3f, this.PartPool);
            CubeAnchor machineGenerationDescriptor = MachineFactory.CreateMachine(aiMachineDescriptor, aiMachineDescriptor.spawnPoints, aiMachineDescriptor.cubes, pool, Vector3.zero, Vector3.zero, Quaternion.identity, this.BehaviourFactory, aiMachineDescriptor.machineData);

            aiMachineDescriptor.cubeLinks = new List<CubeAnchor>();
            aiMachineDescriptor.cubeLinks.Add(machineGenerationDescriptor);

            aiMachineDescriptor.state = machineAssemblyDescriptor.connection;
            aiMachineDescriptor.machineObject = machineGenerationDescriptor.machineSelectionParent;

            // Disabling and then re-enabling the root runs the OnDisable and OnEnable callbacks of
            // its active components once more.
            aiMachineDescriptor.machineObject.SetActive(false);
            aiMachineDescriptor.machineObject.SetActive(true);

            CubeMeshCombiner.CombineCubes(aiMachineDescriptor.machineRoot, cubeEntries, aiMachineDescriptor.machineRoot);

            // This starts at float.MaxValue, so the root cube's height below always replaces it.
            float lowestPosition = float.MaxValue;

            AutomaticButtonAssignment buttonAssignment = new AutomaticButtonAssignment();
            buttonAssignment.PopulateCubeControls(aiMachineDescriptor.machineRoot, aiMachineDescriptor.spawnPoints);

            if (machineGenerationDescriptor.machineRootCubeTransform.position.y < lowestPosition)
                lowestPosition = machineGenerationDescriptor.machineRootCubeTransform.position.y;

            machineGenerationDescriptor.machineRootCubeTransform.gameObject.name = aiBot.Machine.name;
            machineGenerationDescriptor.machineRootCubeTransform.gameObject.AddComponent<LocallyControlTeleportAway>();

            // This lifts the spawn point above the node. For example, with the root at y 0 and the
            // bounds minimum at y -1.5, the lift is 1.5 plus the scaled-down 2. A negative sum
            // adds nothing.
            spawnPos.y += Mathf.Max(lowestPosition - boundingBoxMinMax[0].y + GridConversion.ScaleDownFloat(2f), 0);

            // Only a machine with at least one part gets a mind and an input binding.
            if (aiMachineDescriptor.cubes.Count > 0)
            {
                machineMind = SpawnRegistry.CreateBotMind(machineGenerationDescriptor.machineRootCubeTransform.gameObject, mind, aiMachineDescriptor.spawnPoints, aiBot, TotalLifeTime, RespawnAfterStuckTime, StuckThreshold);

                // The mind starts its path at the node after the spawn node. mySpawner is set
                // here, before the mind's Start reads it.
                machineMind.nextPathNode = spawnFrom.NextNode;
                machineMind.mySpawner = this;
                machineMind.aiIndex = aiIndex;

                MachineControlBinder controlBinder = new MachineControlBinder();
                controlBinder.Setup(machineGenerationDescriptor.machineRootCubeTransform, machineMind.GetBotData().GetInputWrapper(), this.Ticker);
            }

            // Turns the machine to face from the spawn node toward the next node.
            var orientation = Quaternion.LookRotation(spawnFrom.NextNode.position - spawnFrom.position);

            machineGenerationDescriptor.machineSelectionParent.transform.position = spawnPos;
            machineGenerationDescriptor.machineSelectionParent.transform.rotation = orientation;
            
            Print.Log("AI: Spawning Machine with Index - " + aiIndex);

            // The Resolver builds the command with the global index, the literal 1, the bot name
            // and the descriptor as constructor arguments.
            WeaponEquipCommand o = Resolver.Build<WeaponEquipCommand>(new object[] { aiIndex, 1, aiBot.botName, aiMachineDescriptor });
            o.Execute();
        }

        /// <summary>
        /// Uses the same formula as the filter in Update. For example, position 1 on level 2, with
        /// earlier levels of 3 and 4 bots, gives 8.
        /// </summary>
        int GetIndex(int indexIncludingPreviousLevels)
        {
            int index = indexIncludingPreviousLevels;

            for (int i = 0; i < _currentSpawnLevel; i++)
            {
                index += AISpawnLeveled[i].SpawnableAI.Count;
            }
            return index;
        }

        /// <summary>
        /// Objects on BlockParts move to AIMask, and then every object holding a collider moves to
        /// AIColliders. Because the collider pass runs second, a collider object that was on
        /// BlockParts ends on AIColliders. The first pass omits true, so inactive children keep
        /// their layer there.
        /// </summary>
        void SetLayersForCube(Transform transform)
        {
            Transform[] transforms = transform.GetComponentsInChildren<Transform>();

            foreach (var t in transforms)
            {
                if (t.gameObject.layer == Layers.BlockParts)
                {
                    t.gameObject.layer = Layers.AIMask;
                }
            }

            var colliders = transform.GetComponentsInChildren<Collider>();

            foreach (var t in colliders)
            {
                t.gameObject.layer = Layers.AIColliders;
            }
        }
                
        public void OnEarnRoboPoints(int numRoboPoints)
        {
            _numRoboPoints += numRoboPoints;

            // The level never advances past the last level, and a threshold of zero or less keeps
            // the level fixed. Points must exceed the threshold: with a threshold of 20, earning
            // 15 and then 10 reaches 25 and levels up, and the 5 extra points are dropped.
            if (_currentSpawnLevel < AISpawnLeveled.Count - 1 && AISpawnLeveled[_currentSpawnLevel].NumRPsToNextSpawnLevel > 0 && _numRoboPoints > AISpawnLeveled[_currentSpawnLevel].NumRPsToNextSpawnLevel)
            {
                _numRoboPoints = 0;
                _currentSpawnLevel++;
                // The empty list makes the next Update refill from the new level. Bots of the old
                // level that never spawned are dropped.
                this.notSpawned = new List<AIBot>();
                Print.Log("AI: Leveled up to Level " + _currentSpawnLevel);                
            }
        }

        void SetAIBillboardData(AIBot aiBot)
        {
			// Records the bot's name, weapon category, armour tier and class, keyed by its name,
			// unless an entry for that name is already present.
			MachineCatalog.AddIfMissing(new WeaponProfile(aiBot.botName, aiBot.weaponCategory, (uint)aiBot.armourTier, aiBot.robotClass), aiBot.botName);
		}

	}
}
