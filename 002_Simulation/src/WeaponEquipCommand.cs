/*
 * Registers a spawned machine and its player with the game state repository, then shows the
 * machine. Execute stores, under the player id, the weapons built from the machine model, the
 * machine's WeaponRaycast component and its objects, data, name and team. It then applies team
 * colors, activates the object and reports the status to the broadcaster.
 */
using Svelto.ServiceLayer;
using Svelto.IoC;

internal sealed class WeaponEquipCommand : ICommand
{
	private int playerId;

	private int teamId;

	private string playerName;

	private MachineContext machine;

	private GameStateService entityDataRepository;

	private IWeaponRegistry weaponRegistry;

	private StatusBroadcaster weaponViewService;

	[Svelto.IoC.Inject]
	public GameStateService EntityDataRepository
	{
		private get
		{
			return entityDataRepository;
		}
		set
		{
			entityDataRepository = value;
		}
	}

	[Svelto.IoC.Inject]
	public IWeaponRegistry WeaponRegistry
	{
		private get
		{
			return weaponRegistry;
		}
		set
		{
			weaponRegistry = value;
		}
	}

	[Svelto.IoC.Inject]
	public StatusBroadcaster WeaponViewService
	{
		private get
		{
			return weaponViewService;
		}
		set
		{
			weaponViewService = value;
		}
	}

	/// <summary>
	/// Nothing is registered until Execute, and the injected services must be set by then.
	/// </summary>
	public WeaponEquipCommand(int id, int team, string name, MachineContext machineContext)
	{
		playerId = id;
		teamId = team;
		playerName = name;
		machine = machineContext;
	}

	public void Execute()
	{
		RegisterMachine();
	}

	private void RegisterMachine()
	{
		global::System.Collections.Generic.Dictionary<uint, WeaponBase> weapons = WeaponRegistry.hwy(machine.model);
		WeaponRaycast component = machine.machineObject.GetComponent<WeaponRaycast>();
		EntityDataRepository.eqw(playerId, weapons);
		EntityDataRepository.eqz(playerId, component);
		EntityDataRepository.epp(playerId, machine.machineObject);
		EntityDataRepository.eqp(playerId, machine.cubeLinks);
		EntityDataRepository.eqd(playerId, machine.model);
		EntityDataRepository.epv(playerId, playerName);
		EntityDataRepository.erg(playerId, 0);
		EntityDataRepository.erk(playerId, teamId);
		EntityDataRepository.eqb(playerId, machine.state);
		EntityDataRepository.eql(playerId, machine.machineData);
		EntityDataRepository.esf(playerId, machine.machineRoot);
		EntityDataRepository.eqe(playerId);
		// The object is activated only after every repository entry for this player is stored, and
		// the broadcaster is told last.
		MachineFactory.ApplyTeamColors(true, machine.machineObject);
		machine.machineObject.SetActive(true);
		WeaponViewService.NotifyStatus(playerId, playerName, machine);
	}
}
