/// <summary>
/// Turns a machine model into a placed, playable machine in the scene. Both build methods run the
/// same sequence: build the cube graph with MachineBuilder, walk it into a cube list, darken
/// non-chassis parts, collect cube transforms, set layers and generate colliders. After that they
/// place the machine through MachineFactory and combine the cube meshes. BuildMachine uses the
/// shared injected MachineHost, applies the seat layout, enables physics once PhysicsGate allows it
/// and spawns the machine; BuildTankMachine uses a fresh BlockGrid and sets up tracks and skis
/// instead. A status listener forwards machine status codes to weapons, machine settings and
/// WeaponController.
/// </summary>
internal sealed class MachineBuilder2 : InjectableBehaviour {
    ISimulationCubeFactory simulationCubeFactory;
    ICubeCatalog cubeCatalog;
    Svelto.Context.MonoBehaviourFactory viewFactory;
    GameObjectPool cubePool;
    MachineSpawner machineAttacher;
    CubeEventHub machineHost;
    StatusBroadcaster clientEventHub;
    BoundsCalculator spawnConfig;
    CubeTypeService partRegistry;
    CubeCountTracker weaponController;
    GameStateService2 physicsGate;
    Framework.Tick.ITicker tickScheduler;

    public MachineBuilder2() {
    }

    [Svelto.IoC.Inject]
    public ISimulationCubeFactory SimulationCubeFactory {
        private get {
            return simulationCubeFactory;
        }
        set {
            simulationCubeFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    public ICubeCatalog CubeCatalog {
        private get {
            return cubeCatalog;
        }
        set {
            cubeCatalog = value;
        }
    }

    [Svelto.IoC.Inject]
    public Svelto.Context.MonoBehaviourFactory ViewFactory {
        private get {
            return viewFactory;
        }
        set {
            viewFactory = value;
        }
    }

    [Svelto.IoC.Inject]
    public GameObjectPool CubePool {
        private get {
            return cubePool;
        }
        set {
            cubePool = value;
        }
    }

    [Svelto.IoC.Inject]
    public MachineSpawner MachineAttacher {
        private get {
            return machineAttacher;
        }
        set {
            machineAttacher = value;
        }
    }

    [Svelto.IoC.Inject]
    public CubeEventHub MachineHost {
        private get {
            return machineHost;
        }
        set {
            machineHost = value;
        }
    }

    [Svelto.IoC.Inject]
    public StatusBroadcaster ClientEventHub {
        private get {
            return clientEventHub;
        }
        set {
            clientEventHub = value;
        }
    }

    [Svelto.IoC.Inject]
    public BoundsCalculator SpawnConfig {
        private get {
            return spawnConfig;
        }
        set {
            spawnConfig = value;
        }
    }

    [Svelto.IoC.Inject]
    public CubeTypeService PartRegistry {
        private get {
            return partRegistry;
        }
        set {
            partRegistry = value;
        }
    }

    [Svelto.IoC.Inject]
    public CubeCountTracker WeaponController {
        private get {
            return weaponController;
        }
        set {
            weaponController = value;
        }
    }

    [Svelto.IoC.Inject]
    public GameStateService2 PhysicsGate {
        private get {
            return physicsGate;
        }
        set {
            physicsGate = value;
        }
    }

    [Svelto.IoC.Inject]
    public Framework.Tick.ITicker TickScheduler {
        private get {
            return tickScheduler;
        }
        set {
            tickScheduler = value;
        }
    }

    public void OnDependenciesInjected() {
        // Registered once injection is complete; the listener's string argument is dropped.
        ClientEventHub.AddStatusListener((int a, string b, MachineContext c) => OnMachineStatusChanged(a, c));
    }

    /// <summary>
    /// Parameters b and c are the spawn position and rotation. The cube list comes from
    /// walker.Walk, so the graph must be built before any per-cube step runs.
    /// </summary>
    public void BuildMachine(ref MachineContext a, UnityEngine.Vector3 b, UnityEngine.Quaternion c, out ConnectionGraphWalker walker, out CubeAnchor anchor) {
        MachineBuilder builder = new MachineBuilder(SimulationCubeFactory, CubeCatalog, PartRegistry);
        walker = builder.BuildMachine(a.model.GetCubeList(), MachineHost, ref a.isReady);
        // The context points at the injected shared hub, so GetObject lookups for this machine go
        // through the same hub the builder filled.
        a.machineData = MachineHost;

        a.cubes = new Svelto.DataStructures.FasterList<Cube>(walker.Walk());
        a.spawnPoints = new Svelto.DataStructures.FasterList<UnityEngine.Transform>();
        var entries = new Svelto.DataStructures.FasterList<CubeEntry>();

        AddPartDarkeners(a);

        Cube seatCube;
        // Collects each cube's transform and finds the driving seat, which becomes machineRoot and
        // the reference for ApplyLayout.
        CollectCubeTransforms(MachineHost, a.cubes, a.spawnPoints, entries, out a.machineRoot, out seatCube);
        MachineAttacher.ApplyLayout(a.machineRoot, seatCube, a.cubes);

        // Layers are set before collider generation so existing colliders are already on dbr when
        // the new ones are added on that layer.
        AssignMachineLayers(a.spawnPoints);

        var colliders = walker.connection.nep(Layers.dbr, 1.5f, CubePool);

        // The anchor returned by PlaceMachine supplies the object that receives physics, so
        // physics must be enabled after this call.
        anchor = PlaceMachine(a, a.spawnPoints, a.cubes, colliders, b, c, a.machineData);
        var machineObject = anchor.gbv.gameObject;

        EnablePhysicsWhenReady(machineObject);

        CubeMeshCombiner.CombineCubes(a.machineRoot, entries, a.machineRoot);
        MachineAttacher.SpawnMachine(a.spawnPoints, anchor);
    }

    /// <summary>
    /// Each cube outside the Chassis category gets a MachinePartDarkener, initialised with health
    /// 1.
    /// </summary>
    void AddPartDarkeners(MachineContext a) {
        for (int c = 0; c < a.cubes.Count; ++c) {
            var b = a.cubes[c];
            if (b.GetData().category != CubeCategory.Chassis) {
                var e = a.machineData.GetObject(b.dmj);
                var g = e.AddComponent<MachinePartDarkener>();
                g.Initialize();
                g.SetHealth(1);
            }
        }
    }

    /// <summary>
    /// Child objects on layer dbs are moved to dbq, then every collider object is set to dbr, so a
    /// collider object that started on dbs ends on dbr.
    /// </summary>
    void AssignMachineLayers(Svelto.DataStructures.FasterList<UnityEngine.Transform> a) {
        foreach (var root in a) {
            var e = root.GetComponentsInChildren<UnityEngine.Transform>();
            foreach (var f in e) {
                if (f.gameObject.layer == Layers.dbs) {
                    f.gameObject.layer = Layers.dbq;
                }
            }

            var g = root.GetComponentsInChildren<UnityEngine.Collider>();
            foreach (var f in g) {
                f.gameObject.layer = Layers.dbr;
            }
        }
    }

    /// <summary>
    /// Physics is turned on at once if the gate already reports ready; otherwise the closure waits
    /// on hqc, holding the rigidbody. Without a rigidbody nothing happens.
    /// </summary>
    void EnablePhysicsWhenReady(UnityEngine.GameObject a) {
        var c = a.rigidbody;
        if (c != null) {
            if (PhysicsGate.hqh()) {
                c.isKinematic = false;
                c.useGravity = true;
            } else {
                PhysicsGate.hqc += () => {
                    c.isKinematic = false;
                    c.useGravity = true;
                };
            }
        }
    }

    /// <summary>
    /// Unlike BuildMachine, this uses its own BlockGrid, skips ApplyLayout, physics enabling and
    /// SpawnMachine, and uses layer dbt with 10f for colliders.
    /// </summary>
    public void BuildTankMachine(ref MachineContext a, UnityEngine.Vector3 b, UnityEngine.Quaternion c, out ConnectionGraphWalker walker, out CubeAnchor anchor) {
        MachineBuilder builder = new MachineBuilder(SimulationCubeFactory, CubeCatalog, PartRegistry);
        a.machineData = new BlockGrid();
        walker = builder.BuildMachine(a.model.GetCubeList(), a.machineData, ref a.isReady);
        a.cubes = new Svelto.DataStructures.FasterList<Cube>(walker.Walk());
        a.spawnPoints = new Svelto.DataStructures.FasterList<UnityEngine.Transform>();
        var entries = new Svelto.DataStructures.FasterList<CubeEntry>();

        AddPartDarkeners(a);

        Cube seatCube;
        CollectCubeTransforms(a.machineData, a.cubes, a.spawnPoints, entries, out a.machineRoot, out seatCube);
        AssignTankLayers(a.spawnPoints);

        var colliders = walker.connection.nep(Layers.dbt, 10f, CubePool);

        anchor = PlaceMachine(a, a.spawnPoints, a.cubes, colliders, b, c, a.machineData);
        // Tracks and skis each get a new manager bound to the anchor's rigidbody and the tick
        // scheduler.
        InitialiseTankParts(anchor.gbv);

        CubeMeshCombiner.CombineCubes(a.machineRoot, entries, a.machineRoot);
    }

    void AssignTankLayers(Svelto.DataStructures.FasterList<UnityEngine.Transform> a) {
        foreach (var root in a) {
            var g = root.GetComponentsInChildren<UnityEngine.Collider>();
            foreach (var f in g) {
                f.gameObject.layer = Layers.dbt;
            }
        }
    }

    /// <summary>
    /// Walks the cube list backwards, so b and d are filled in reverse order of c. The outputs stay
    /// null when no driving seat exists. With seats at indexes 2 and 5, index 5 is visited first
    /// and then overwritten, so the seat at index 2 is returned.
    /// </summary>
    static void CollectCubeTransforms(CubeEventHub a, Svelto.DataStructures.FasterList<Cube> c, Svelto.DataStructures.FasterList<UnityEngine.Transform> b, Svelto.DataStructures.FasterList<CubeEntry> d, out UnityEngine.Transform e, out Cube g) {
        e = null;
        g = null;

        for (int f = c.Count - 1; f >= 0; --f) {
            var cube = c[f];

            var cubeTransform = a.GetObject(cube.dmj).transform;
            d.Add(new CubeEntry(cubeTransform, cube));

            b.Add(cubeTransform);

            if (cube.GetData().cubeType == CubeTypeID.DrivingSeatCubeID) {
                e = cubeTransform;
                g = cube;
            }
        }
    }

    /// <summary>
    /// Passes status code a to every weapon cube's BaseWeapon and to machine settings when present,
    /// registers the cubes with WeaponController, then calls onChanged.
    /// </summary>
    void OnMachineStatusChanged(int a, MachineContext b) {
        for (int c = b.cubes.Count - 1; c >= 0; --c) {
            var d = b.cubes[c];
            if (d.GetData().weaponCategory != V3Weapon.WeaponCategory.None) {
                var e = b.machineData.GetObject(d.dmj).transform;
                var g = e.GetComponent<BaseWeapon>();
                // A cube with a weapon category but no BaseWeapon component is skipped.
                if (g != null) {
                    g.__nd0bd664163c4aab615d3183d().elj(a);
                }
            }
        }

        if (b.machineSettings != null) {
            b.machineSettings.__n7e513036986d509a476e9334(a);
        }

        WeaponController.RegisterMachine(a, b.cubes);

        b.onChanged(false, true);
    }

    /// <summary>
    /// The spawn offset is the target position minus the bounds centre lowered by half the extent.
    /// For example, Center (0,4,0) with Extent 2 gives y 3, so target (10,0,10) yields offset
    /// (10,-3,10).
    /// </summary>
    CubeAnchor PlaceMachine(MachineContext a, Svelto.DataStructures.FasterList<UnityEngine.Transform> b, Svelto.DataStructures.FasterList<Cube> c, UnityEngine.Transform[] d, UnityEngine.Vector3 e, UnityEngine.Quaternion g, CubeEventHub h) {
        UnityEngine.Vector3 i = UnityEngine.Vector3.zero;
        var center = SpawnConfig.Center;
        center.y = (center - UnityEngine.Vector3.one * SpawnConfig.Extent * 0.5f).y;
        i = e - center;

        return MachineFactory.CreateMachine(a, b, c, d, i, e, g, ViewFactory, h);
    }

    void InitialiseTankParts(UnityEngine.Rigidbody a) {
        var b = new TankTrackRemoteManager();
        b.InitialiseMachineTankTracks(a, TickScheduler);

        var c = new Simulation.SkiRemoteManager();
        c.InitialiseMachineSkis(a, TickScheduler);
    }
}
