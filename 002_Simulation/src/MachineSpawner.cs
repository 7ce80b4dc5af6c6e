using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;
using Svelto.Context;
using Framework.Tick;

sealed class MachineSpawner
{
    public MachineSpawner()
    {
        _setup += _nothingToDo;
        _pistonEngage += _nothingToDoOnInt;
    }

    [Svelto.IoC.Inject]
    public BoundsCalculator LayoutData { private get; set; }

    [Svelto.IoC.Inject]
    public AimRecorder RegistryData { private get; set; }

    [Svelto.IoC.Inject]
    public MonoBehaviourFactory MonoFactory { private get; set; }

    [Svelto.IoC.Inject]
    public ITicker Ticker { private get; set; }

	/// <summary>
	/// Synchronized so listener add and remove can be called from other threads without losing
	/// updates.
	/// </summary>
	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddSpawnListener(Action<GameObject> value) { _setup += value; }

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveSpawnListener(Action<GameObject> value) { _setup -= value; }

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCountListener(Action<int> value) { _pistonEngage += value; }

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCountListener(Action<int> value) { _pistonEngage -= value; }

    private static void _nothingToDo(GameObject go) { }
    private static void _nothingToDoOnInt(int value) { }

    private Action<GameObject> _setup;
    private Action<int> _pistonEngage;

	public void ApplyLayout(Transform visualMachine, Cube cube, FasterList<Cube> cubes)
	{
		LayoutData.Root = visualMachine;
		LayoutData.ComputeBounds(cubes);
		LayoutData.MeasureClearance(cube, cubes);
	}

	/// <summary>
	/// Registers the machine, then attaches input, controls, drive helpers and weapon helpers to
	/// it; listeners are notified last, once it is fully built.
	/// </summary>
	public void SpawnMachine(FasterList<Transform> _leftOver, CubeAnchor machine)
	{
		Rigidbody gameMachine = machine.gbv;
		GameObject rootMachine = gameMachine.gameObject;

        GameObject machineRoot = GameObjectUtils.FindRootObject(rootMachine.transform);

		RegistryData.nodes = new List<CubeAnchor>();
		RegistryData.nodes.Add(machine);

		gameMachine.gameObject.AddComponent<CollisionAudio>();

        MachineInputWrapper machineInputUsed = MonoFactory.Build<MachineInputWrapper>(new Func<MachineInputWrapper>(() => rootMachine.AddComponent<MachineInputWrapper>()));
        MachineControlBinder controlBinder = new MachineControlBinder();
        // Input is created before the drive helpers because the track and ski systems take it at
        // initialisation.
        controlBinder.lgj(gameMachine, machineInputUsed, Ticker);

        TankTrackDrive machineTrackRPM = new TankTrackDrive();
        machineTrackRPM.Initialise(gameMachine, machineInputUsed, Ticker);
        HoverBladeTicker hoverBladeTicker = new HoverBladeTicker();

        hoverBladeTicker.Register(rootMachine, Ticker);

        AntiGravCubeManager machineAntiGravCubeManager = new AntiGravCubeManager();
        machineAntiGravCubeManager.InitialiseMachineAntiGravCubes(rootMachine, Ticker);
                
        ThrusterManager machineThrustersManager = new ThrusterManager();
        machineThrustersManager.InitialiseMachineThrusters(rootMachine, Ticker);

        Simulation.SkiManager machineSkiManager = new Simulation.SkiManager();
        machineSkiManager.InitialiseMachineSkis(gameMachine, machineInputUsed, Ticker);

        rootMachine.name = "Player's Machine";

		Simulation.AutomaticButtonAssignment autoButtonAssignment = new Simulation.AutomaticButtonAssignment();
		// Needs LayoutData.Root, which ApplyLayout sets, so ApplyLayout must run first.
		autoButtonAssignment.PopulateCubeControls(LayoutData.Root, _leftOver);

		RegistryData.raycast = MonoFactory.Build<PlayerWeaponRaycast>(() => rootMachine.AddComponent<PlayerWeaponRaycast>());

		_machineOrganization(rootMachine);

		Telemetry.ShowOfferDialog();

        _setup(machineRoot);
	}

    void _machineOrganization(GameObject rootMachine)
    {
        BaseWeapon[] weapons = rootMachine.GetComponentsInChildren<BaseWeapon>();

		for(int i=0;i<weapons.Length;i++)
            weapons[i].gameObject.AddComponent<WeaponAccuracyTracker>();

		MonoFactory.Build<CrosshairWeaponTracker>(() => rootMachine.AddComponent<CrosshairWeaponTracker>());
        rootMachine.AddComponent<LocallyControlTeleportAway>();
    }

	public void NotifyCount(int pistonID)
    {
        _pistonEngage(pistonID);
    }
}
