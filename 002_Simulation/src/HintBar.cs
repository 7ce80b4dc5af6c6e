/*
 * Holds several small, separate classes. ActivationValidator follows machine placed and removed
 * events to track the pilot seat and the functional cubes. Its CanActivate runs a fixed sequence
 * of checks and stops at the first failure, either raising a hint to listeners or opening an error
 * dialog whose confirm button removes the offending cubes. RemoveCubeCommand clears a departed
 * player's data from several registries, and ServiceLoadingStarter drives a frame-by-frame
 * coroutine through the loading stages. The rest load the server configuration, share a blueprint
 * channel with an accepted friend, apply a promo code, and define plain data holders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Svelto.Context;

/// <summary>
/// Checks whether the current machine may be activated and offers to fix what blocks it.
/// </summary>
internal sealed class ActivationValidator : InjectableBehaviour, IWaitForFrameworkDestruction
{
	public ActivationValidator()
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddHintListener(Action<HintType> listener)
	{
		// Synchronized locks on the instance, so concurrent add and remove calls can't lose a
		// listener while the delegate is being recombined.
		_onShowHint += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveHintListener(Action<HintType> listener)
	{
		_onShowHint -= listener;
	}

	/// <summary>
	/// The IoC container fills each of these properties by setter; the getters are private, so only
	/// this class reads the services.
	/// </summary>
	[Svelto.IoC.Inject]
	internal CubeEventHub CubeEvents
	{
		private get
		{
			return _cubeEvents;
		}
		set
		{
			_cubeEvents = value;
		}
	}

	[Svelto.IoC.Inject]
	internal CubePathfinder SettingsProvider
	{
		private get
		{
			return _settingsProvider;
		}
		set
		{
			_settingsProvider = value;
		}
	}

	[Svelto.IoC.Inject]
	internal CubeConnectionSystem DetachedCubeList
	{
		private get
		{
			return _detachedCubeList;
		}
		set
		{
			_detachedCubeList = value;
		}
	}

	[Svelto.IoC.Inject]
	internal CubeDisconnector CubeDisconnector
	{
		private get
		{
			return _cubeDisconnector;
		}
		set
		{
			_cubeDisconnector = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ErrorDialogService ErrorDisplay
	{
		private get
		{
			return _errorDisplay;
		}
		set
		{
			_errorDisplay = value;
		}
	}

	[Svelto.IoC.Inject]
	internal PlacementGlitchDetector PlacementGlitchDetector
	{
		private get
		{
			return _placementGlitchDetector;
		}
		set
		{
			_placementGlitchDetector = value;
		}
	}

	[Svelto.IoC.Inject]
	internal GunService GunService
	{
		private get
		{
			return _gunService;
		}
		set
		{
			_gunService = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ConnectedCubeHighlighter ExcessCpuService
	{
		private get
		{
			return _excessCpuService;
		}
		set
		{
			_excessCpuService = value;
		}
	}

	[Svelto.IoC.Inject]
	internal IncompatibleCubeTracker IncompatibleCubeService
	{
		private get
		{
			return _incompatibleCubeService;
		}
		set
		{
			_incompatibleCubeService = value;
		}
	}

	[Svelto.IoC.Inject]
	internal CpuMinimumService CpuMinimumService
	{
		private get
		{
			return _cpuMinimumService;
		}
		set
		{
			_cpuMinimumService = value;
		}
	}

	[Svelto.IoC.Inject]
	internal GuiScreenManager GuiScreenService
	{
		private get
		{
			return _guiScreenService;
		}
		set
		{
			_guiScreenService = value;
		}
	}

	/// <summary>
	/// Subscribing here rather than in the constructor is needed because CubeEvents is only set
	/// once injection has finished.
	/// </summary>
	public void OnDependenciesInjected()
	{
		CubeEvents.RegisterMachinePlacedListener(OnMachinePlaced);
		CubeEvents.RegisterMachineRemovedListener(OnMachineRemoved);
	}

	public void OnFrameworkDestroyed()
	{
		// Delegates compare equal by target and method, so these method groups match the ones
		// registered earlier and do unsubscribe.
		CubeEvents.UnregisterMachinePlacedListener(OnMachinePlaced);
		CubeEvents.UnregisterMachineRemovedListener(OnMachineRemoved);
	}

	/// <summary>
	/// Checks every activation requirement in turn and reports the first one that fails.
	/// </summary>
	/// <returns>
	/// Returns TRUE if the machine may be activated.
	/// </returns>
	public bool CanActivate()
	{
		// Checks run in a fixed order and only the first failure is reported; a machine with no
		// pilot seat and detached cubes gets just the seat hint.
		if (_pilotSeat == null)
		{
			// Only these first two checks close the open screen and raise a hint; every later
			// check opens an error dialog instead.
			GuiScreenService.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
			ShowHint(HintType.ActivateWithNoPilotSeat);
			return false;
		}
		if (!IsAnyFunctionalCubeConnected())
		{
			GuiScreenService.ToggleScreen(GuiScreens.None, GuiInputType.Toggle);
			ShowHint(HintType.DisconnectedFunctionalCubes);
			return false;
		}
		// Any cube in the list returned here blocks activation, and the dialog offers to remove
		// them all.
		if (DetachedCubeList.GetConnectedCubes().Count > 0)
		{
			ShowDetachedCubesError();
			return false;
		}
		if (!GunService.HasSingleGunType())
		{
			ShowMultipleGunTypesError();
			return false;
		}
		if (ExcessCpuService.HasHighlights())
		{
			ShowExcessCpuError();
			return false;
		}
		if (IncompatibleCubeService.HasIncompatibleCubes())
		{
			ShowIncompatibleCubesError();
			return false;
		}
		if (PlacementGlitchDetector.HasGlitchedCubes())
		{
			ShowPlacementGlitchError();
			return false;
		}
		if (!CpuMinimumService.IsAboveMinimumCpu())
		{
			ShowBelowMinCpuError();
			return false;
		}
		return true;
	}

	void RemoveDetachedCubes()
	{
		var cubes = DetachedCubeList.GetConnectedCubes();
		RemoveCubes(cubes);
		// Clearing happens after RemoveCubes has walked the list, so every cube is removed before
		// it is emptied.
		cubes.Clear();
	}

	void RemoveExtraGunCubes()
	{
		var cubes = GunService.GetExtraGunCubes();
		RemoveCubes(cubes);
	}

	void RemoveExcessCpuCubes()
	{
		var cubes = ExcessCpuService.GetHighlights();
		RemoveCubes(cubes);
		// Highlights are cleared only after the removal loop has finished with the list read
		// above.
		ExcessCpuService.ClearHighlights();
	}

	void RemoveIncompatibleCubes()
	{
		var cubes = IncompatibleCubeService.GetIncompatibleCubes();
		// BeginRemoval and EndRemoval wrap the whole batch, not each cube.
		IncompatibleCubeService.BeginRemoval();
		RemoveCubes(cubes);
		IncompatibleCubeService.EndRemoval();
	}

	/// <summary>
	/// Removes the given cubes; the last one is removed separately.
	/// </summary>
	void RemoveCubes(IList<Cube> cubes)
	{
		// With Count 3, indexes 0 and 1 go through RemoveCube and index 2 through RemoveLastCube;
		// an empty list runs neither, since the bound is -1, and a single cube goes only to
		// RemoveLastCube.
		for (var i = 0; i < cubes.Count - 1; i++)
		{
			CubeDisconnector.RemoveCube(cubes[i]);
		}
		if (cubes.Count > 0)
		{
			CubeDisconnector.RemoveLastCube(cubes[cubes.Count - 1]);
		}
	}

	void ShowDetachedCubesError()
	{
		var title = StringTable.Instance.GetTitle(RequestKind.DETACHED_CUBES_DETECTED);
		var body = StringTable.Instance.GetBody(RequestKind.DETACHED_CUBES_DETECTED);
		var okText = ResourceStrings.DecodeString(-1506105331);
		var cancelText = ResourceStrings.DecodeString(-1506103043);
		// The confirm action runs the matching removal; cancel does nothing, and activation stays
		// refused until CanActivate is called again.
		var errorData = new GenericErrorData(title, body, okText, cancelText, () => RemoveDetachedCubes(), () => { });
		ErrorDisplay.ShowError(errorData);
	}

	void ShowMultipleGunTypesError()
	{
		var title = StringTable.Instance.GetTitle(RequestKind.MULTIPLE_GUN_TYPES);
		var body = StringTable.Instance.GetBody(RequestKind.MULTIPLE_GUN_TYPES);
		var okText = ResourceStrings.DecodeString(-1506105331);
		var cancelText = ResourceStrings.DecodeString(-1506103043);
		var errorData = new GenericErrorData(title, body, okText, cancelText, () => RemoveExtraGunCubes(), () => { });
		ErrorDisplay.ShowError(errorData);
	}

	void ShowExcessCpuError()
	{
		var title = StringTable.Instance.GetTitle(RequestKind.EXCESS_CPU_USED);
		var body = StringTable.Instance.GetBody(RequestKind.EXCESS_CPU_USED);
		var okText = ResourceStrings.DecodeString(-1506105331);
		var cancelText = ResourceStrings.DecodeString(-1506103043);
		var errorData = new GenericErrorData(title, body, okText, cancelText, () => RemoveExcessCpuCubes(), () => { });
		ErrorDisplay.ShowError(errorData);
	}

	void ShowIncompatibleCubesError()
	{
		var title = StringTable.Instance.GetTitle(RequestKind.INCOMPATIBLE_CUBES);
		var body = StringTable.Instance.GetBody(RequestKind.INCOMPATIBLE_CUBES);
		var okText = ResourceStrings.DecodeString(-1506105331);
		var cancelText = ResourceStrings.DecodeString(-1506103043);
		var errorData = new GenericErrorData(title, body, okText, cancelText, () => RemoveIncompatibleCubes(), () => { });
		ErrorDisplay.ShowError(errorData);
	}

	void ShowPlacementGlitchError()
	{
		var title = StringTable.Instance.GetTitle(RequestKind.PLACEMENT_GLITCH_DETECTED);
		var body = StringTable.Instance.GetBody(RequestKind.PLACEMENT_GLITCH_DETECTED);
		var okText = ResourceStrings.DecodeString(-1506105331);
		// This dialog and the below-minimum-CPU one offer a single button with an empty action, so
		// no automatic fix is offered for these cases.
		var errorData = new GenericErrorData(title, body, okText, () => { });
		ErrorDisplay.ShowError(errorData);
	}

	void ShowBelowMinCpuError()
	{
		var title = StringTable.Instance.GetTitle(RequestKind.BELOW_MIN_CPU);
		var body = StringTable.Instance.GetBody(RequestKind.BELOW_MIN_CPU);
		var okText = ResourceStrings.DecodeString(-1506105331);
		var errorData = new GenericErrorData(title, body, okText, () => { });
		ErrorDisplay.ShowError(errorData);
	}

	void ShowHint(HintType hint)
	{
		// The delegate is null while no listener is registered, so invoking it without this check
		// would throw.
		if (_onShowHint != null)
		{
			_onShowHint(hint);
		}
	}

	bool IsAnyFunctionalCubeConnected()
	{
		// An empty list returns false, so a machine made only of chassis, cosmetic and special
		// cubes fails this check.
		for (var i = 0; i < _functionalCubes.Count; i++)
		{
			if (_functionalCubes[i].GetTile().isConnected)
			{
				return true;
			}
		}
		return false;
	}

	bool IsFunctionalCube(PlacedMachine machine)
	{
		var category = machine.GetTile().GetCubeInfo().category;
		// Any category other than these three counts as functional.
		return category != CubeCategory.Chassis && category != CubeCategory.Cosmetic && category != CubeCategory.Special;
	}

	void OnMachinePlaced(Byte3 position, PlacedMachine machine)
	{
		// The seat is tested first, so a pilot seat never lands in _functionalCubes. _pilotSeat
		// keeps the most recently placed seat.
		if (machine.GetTile().GetCubeInfo().cubeType == CubeTypeID.DrivingSeatCubeID)
		{
			_pilotSeat = machine;
		}
		else if (IsFunctionalCube(machine))
		{
			// Add does not check for duplicates, and Remove below drops only the first matching
			// entry.
			_functionalCubes.Add(machine);
		}
	}

	void OnMachineRemoved(Byte3 position, PlacedMachine machine)
	{
		if (machine.GetTile().GetCubeInfo().cubeType == CubeTypeID.DrivingSeatCubeID)
		{
			// Removing any seat sets the field to null, whatever seat was stored.
			_pilotSeat = null;
		}
		else if (IsFunctionalCube(machine))
		{
			_functionalCubes.Remove(machine);
		}
	}

	/// <summary>
	/// Null means no pilot seat is known; CanActivate tests this before anything else.
	/// </summary>
	PlacedMachine _pilotSeat;
	Action<HintType> _onShowHint;
	CubeEventHub _cubeEvents;
	CubePathfinder _settingsProvider;
	CubeConnectionSystem _detachedCubeList;
	CubeDisconnector _cubeDisconnector;
	ErrorDialogService _errorDisplay;
	PlacementGlitchDetector _placementGlitchDetector;
	GunService _gunService;
	ConnectedCubeHighlighter _excessCpuService;
	IncompatibleCubeTracker _incompatibleCubeService;
	CpuMinimumService _cpuMinimumService;
	GuiScreenManager _guiScreenService;
	/// <summary>
	/// Filled and emptied only by the placed and removed handlers; read by
	/// IsAnyFunctionalCubeConnected.
	/// </summary>
	readonly List<PlacedMachine> _functionalCubes = new List<PlacedMachine>();
}

/// <summary>
/// Removes everything that belongs to a player who has left.
/// </summary>
internal sealed class RemoveCubeCommand : CommandBase, ICommand
{
	public RemoveCubeCommand()
	{
	}

	[Svelto.IoC.Inject]
	public GameStateService DeviceRegistry
	{
		private get
		{
			return _gameStateService;
		}
		set
		{
			_gameStateService = value;
		}
	}

	[Svelto.IoC.Inject]
	public MachineUpdaterRegistry ViewRegistry
	{
		private get
		{
			return _machineUpdaterRegistry;
		}
		set
		{
			_machineUpdaterRegistry = value;
		}
	}

	[Svelto.IoC.Inject]
	public PoolRegistry TowerStateService
	{
		private get
		{
			return _poolRegistry;
		}
		set
		{
			_poolRegistry = value;
		}
	}

	[Svelto.IoC.Inject]
	public StatusBroadcaster CubeLogService
	{
		private get
		{
			return _statusBroadcaster;
		}
		set
		{
			_statusBroadcaster = value;
		}
	}

	/// <summary>
	/// The `as` cast yields null for any argument that is not an ITargetProvider; Execute needs a
	/// non-null target, so this must be called with one first.
	/// </summary>
	public ICommand SetArgument<T>(T dependency)
	{
		_target = dependency as ITargetProvider;
		return this;
	}

	public void Execute()
	{
		RemovePlayer(_target.TargetId);
	}

	void RemovePlayer(int playerId)
	{
		// The name is read before RemovePlayerName runs, so the broadcast below still has it.
		var playerName = DeviceRegistry.GetPlayerName(playerId);
		CubeLogService.NotifyMessage(playerId, playerName);
		DeviceRegistry.RemovePlayerTeam(playerId);
		DeviceRegistry.RemovePlayerScore(playerId);
		DeviceRegistry.RemovePlayerName(playerId);
		DeviceRegistry.RemovePlayerMachine(playerId);
		DeviceRegistry.RemovePlayerWeapons(playerId);
		DeviceRegistry.RemovePlayerStats(playerId);
		DeviceRegistry.RemovePlayerKills(playerId);
		DeviceRegistry.RemovePlayerState(playerId);
		DeviceRegistry.RemovePlayerRank(playerId);
		DeviceRegistry.RemovePlayerFlags(playerId);
		DeviceRegistry.RemovePlayerConnection(playerId);
		DeviceRegistry.RemovePlayerAvatar(playerId);
		TowerStateService.Unregister(playerId);
		ViewRegistry.Unregister(playerId);
		// The scene object is found by a fixed prefix plus the id; the null check covers a player
		// with no such object, for whom only the log line follows.
		var playerObject = GameObject.Find(ResourceStrings.DecodeString(-1506044765) + playerId);
		if (playerObject != null)
		{
			UnityEngine.Object.Destroy(playerObject);
		}
		Print.Log(ResourceStrings.DecodeString(-1506044771) + playerId);
	}

	ITargetProvider _target;
	GameStateService _gameStateService;
	MachineUpdaterRegistry _machineUpdaterRegistry;
	PoolRegistry _poolRegistry;
	StatusBroadcaster _statusBroadcaster;
}

internal sealed class RegisterClientPingsCommand : CommandBase, ICommand
{
	public RegisterClientPingsCommand()
	{
	}

	[Svelto.IoC.Inject]
	public EventDispatcher2 NetworkEventService
	{
		private get
		{
			return _eventDispatcher;
		}
		set
		{
			_eventDispatcher = value;
		}
	}

	/// <summary>
	/// SetArgument must run first so _pingPacket is the observer registered for GetClientPings.
	/// </summary>
	public void Execute()
	{
		NetworkEventService.RegisterObserver(NetworkEvents.NetworkEvent.GetClientPings, _pingPacket);
	}

	public ICommand SetArgument<T>(T dependency)
	{
		_pingPacket = dependency as PingPacket;
		return this;
	}

	PingPacket _pingPacket;
	EventDispatcher2 _eventDispatcher;
}

/// <summary>
/// Runs the service loading sequence once the framework is initialised.
/// </summary>
internal sealed class ServiceLoadingStarter : IWaitForFrameworkInitialization
{
	public ServiceLoadingStarter()
	{
		// Starting with an empty lambda keeps _onComplete non-null; RemoveCompletionListener can't
		// remove it because nothing else holds that instance, so the final call needs no null
		// check.
		_onComplete = () => { };
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddCompletionListener(Action listener)
	{
		_onComplete += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveCompletionListener(Action listener)
	{
		_onComplete -= listener;
	}

	[Svelto.IoC.Inject]
	internal ServiceLoader ServiceLoader
	{
		private get
		{
			return _serviceLoader;
		}
		set
		{
			_serviceLoader = value;
		}
	}

	[Svelto.IoC.Inject]
	internal FrameworkEvents LoadingInputController
	{
		private get
		{
			return _frameworkEvents;
		}
		set
		{
			_frameworkEvents = value;
		}
	}

	[Svelto.IoC.Inject]
	internal GameObjectFactory LoadingIconFactory
	{
		private get
		{
			return _gameObjectFactory;
		}
		set
		{
			_gameObjectFactory = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ICursorMode CursorModeService
	{
		private get
		{
			return _cursorMode;
		}
		set
		{
			_cursorMode = value;
		}
	}

	[Svelto.IoC.Inject]
	internal GuiScreenManager ShortcutService
	{
		private get
		{
			return _guiScreenManager;
		}
		set
		{
			_guiScreenManager = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ConfirmationDialog HudService
	{
		private get
		{
			return _confirmationDialog;
		}
		set
		{
			_confirmationDialog = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ErrorPopupPresenter UiStateService
	{
		private get
		{
			return _errorPopupPresenter;
		}
		set
		{
			_errorPopupPresenter = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ConnectionStatus ServiceLoadingTasks
	{
		private get
		{
			return _connectionStatus;
		}
		set
		{
			_connectionStatus = value;
		}
	}

	[Svelto.IoC.Inject]
	internal ObsoleteCubesGuard ReadinessChecker
	{
		private get
		{
			return _obsoleteCubesGuard;
		}
		set
		{
			_obsoleteCubesGuard = value;
		}
	}

	public void OnFrameworkInitialized()
	{
		// The sequence runs as a coroutine on TaskRunner, so each stage can wait across frames
		// without blocking.
		TaskRunner.Instance.Run(RunLoadingSequence());
	}

	/// <summary>
	/// Each stage is started and then polled once per frame with yield return null until it reports
	/// done; the next stage starts only after that. Input and keyboard shortcuts stay blocked from
	/// the start until every stage, including the obsolete-cube check, has finished.
	/// </summary>
	IEnumerator RunLoadingSequence()
	{
		ShowLoadingIcon();
		LoadingInputController.SetInputBlocked(true);
		ShortcutService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
		while (!LoadingInputController.IsFrameworkReady())
		{
			yield return null;
		}
		LoadingInputController.StartFramework();
		while (LoadingInputController.IsFrameworkBusy())
		{
			yield return null;
		}
		ServiceLoader.LoadServices();
		while (!ServiceLoader.AreServicesLoaded())
		{
			yield return null;
		}
		ServiceLoadingTasks.StartConnectionCheck();
		while (!ServiceLoadingTasks.IsCheckComplete())
		{
			yield return null;
		}
		// The loading icon goes away after the connection check, before the deferred services
		// load, while input is still blocked.
		HideLoadingIcon();
		ServiceLoader.LoadDeferredServices();
		while (ServiceLoader.IsLoadingDeferredServices())
		{
			yield return null;
		}
		ServiceLoadingTasks.StartReconnectionCheck();
		while (!ServiceLoadingTasks.IsCheckComplete())
		{
			yield return null;
		}
		ReadinessChecker.CheckObsoleteCubes();
		while (!ReadinessChecker.IsCleared())
		{
			yield return null;
		}
		LoadingInputController.SetInputBlocked(false);
		ShortcutService.SetShortCutMode(ShortCutMode.AllShortCuts);
		HudService.Activate();
		UiStateService.RequestDismiss();
		// Listeners are told of completion only after input and shortcuts have been restored.
		_onComplete();
	}

	void ShowLoadingIcon()
	{
		_loadingIcon = LoadingIconFactory.Build(Prefabs.ServiceLoadingIcon);
		_loadingIcon.name = ResourceStrings.DecodeString(-1506083749);
		_loadingIcon.SetActive(true);
		// Pushing free cursor mode here is paired with PopFreeMode in HideLoadingIcon.
		CursorModeService.PushFreeMode();
	}

	void HideLoadingIcon()
	{
		CursorModeService.PopFreeMode();
		// The icon is destroyed, not hidden, so a later ShowLoadingIcon builds a fresh one.
		UnityEngine.Object.Destroy(_loadingIcon);
	}

	GameObject _loadingIcon;
	Action _onComplete;
	ServiceLoader _serviceLoader;
	FrameworkEvents _frameworkEvents;
	GameObjectFactory _gameObjectFactory;
	ICursorMode _cursorMode;
	GuiScreenManager _guiScreenManager;
	ConfirmationDialog _confirmationDialog;
	ErrorPopupPresenter _errorPopupPresenter;
	ConnectionStatus _connectionStatus;
	ObsoleteCubesGuard _obsoleteCubesGuard;
}

/// <summary>
/// Loads the server configuration once and keeps it for later instances.
/// </summary>
internal sealed class ServerInfoLoader : InjectableBehaviour
{
	public ServerInfoLoader()
	{
	}

	[Svelto.IoC.Inject]
	public Svelto.ServiceLayer.IServiceRequestFactory ServiceRequestFactory
	{
		private get
		{
			return _requestFactory;
		}
		set
		{
			_requestFactory = value;
		}
	}

	public bool IsLoaded()
	{
		return _isLoaded;
	}

	public void OnDependenciesInjected()
	{
		// _serverConfig is static, so only the first instance to be injected sends a request;
		// later ones see the stored value and become loaded at once.
		if (_serverConfig == null)
		{
			LoadServerConfig();
		}
		else
		{
			_isLoaded = true;
		}
	}

	/// <summary>
	/// IsLoaded stays false until this callback runs.
	/// </summary>
	void OnServerConfigLoaded(ServerConfig config)
	{
		_serverConfig = config;
		_isLoaded = true;
	}

	void LoadServerConfig()
	{
		var request = ServiceRequestFactory.Create<ServerConfigRequest>().SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<ServerConfig>(OnServerConfigLoaded));
		request.Execute();
	}

	static ServerConfig _serverConfig;
	bool _isLoaded;
	Svelto.ServiceLayer.IServiceRequestFactory _requestFactory;
}

internal sealed class NanoBeamWeapon : WeaponBase
{
	/// <summary>
	/// The base receives 0f as its second argument; reload time and ammo capacity are also kept
	/// here for the getters.
	/// </summary>
	public NanoBeamWeapon(float damage, int ammoCapacity, int reloadTime)
		: base(damage, 0f, ammoCapacity, WeaponCategory.NanoBeam)
	{
		_reloadTime = reloadTime;
		_ammoCapacity = ammoCapacity;
	}

	public int GetAmmoCapacity()
	{
		return _ammoCapacity;
	}

	public int GetReloadTime()
	{
		return _reloadTime;
	}

	int _reloadTime;
	int _ammoCapacity;
}

internal sealed class ResourceBalanceData
{
	/// <summary>
	/// Plain public fields with no validation; LevelCosts is null until assigned.
	/// </summary>
	public Dictionary<uint, uint> LevelCosts;
	public Balance Balance;
	public uint FirstId;
	public uint LastId;
}

sealed class ApplyPromoCodeRequest : Services.Web.BaseService, Svelto.ServiceLayer.IServiceRequest<string>, IApplyPromoCodeRequest, Svelto.ServiceLayer.IAnswerOnComplete, Svelto.ServiceLayer.IServiceRequest
{
    public ApplyPromoCodeRequest(string code)
        : base(RequestKind.APPLY_PROMO_CODE)
    {
        this._code = code;
    }

    /// <summary>
    /// This constructor leaves _code null until Inject sets it.
    /// </summary>
    public ApplyPromoCodeRequest()
        : base(RequestKind.APPLY_PROMO_CODE, 0)
    {
    }

    protected override PlayerIOClient.Message SetupMessage()
    {
        // The code is the only payload added to the message.
        PlayerIOClient.Message message = PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506121139));
        message.Add(this._code);
        return message;
    }

    protected override void ParseData(PlayerIOClient.Message message)
    {
        // The reply's contents are not read; parsing only sets a callback that calls the answer's
        // succeed if an answer with one was set.
        this._onSuccessCallback = delegate ()
        {
            Svelto.ServiceLayer.IServiceAnswer serviceAnswer = this._answer as Svelto.ServiceLayer.IServiceAnswer;

            if (serviceAnswer != null && serviceAnswer.succeed != null)
            {
                serviceAnswer.succeed();
            }
        };
    }

    public void Inject(string code)
    {
        this._code = code;
    }

    public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer serviceAnswer)
    {
        this._answer = serviceAnswer;
        return this;
    }

    string _code;
}

/// <summary>
/// Shares a blueprint channel with a friend whose friendship has been accepted.
/// </summary>
internal sealed class FriendCubeSharing
{
	public static void SendBlueprintToFriend(string localName, string friendName, Action<string> onSuccess, Action<string> onFail)
	{
		// A single key is loaded, so objects[0] is that player's object.
		var keys = new string[]{ localName };
		LoadPlayerObjects(keys, objects =>
		{
			// The friends array is added to the loaded object if it is missing, so a player with
			// no friends entry gets an empty list and fails the check below.
			var friends = GetOrCreateFriendsArray(objects[0]);
			var acceptedFriends = GetAcceptedFriendNames(friends);
			if (!acceptedFriends.Contains(friendName))
			{
				onFail(ResourceStrings.DecodeString(-1506105117));
				return;
			}
			var message = PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506105148));
			string channelName;
			// The lexically greater name goes first, so both players derive the same channel. For
			// "bob" and "alice", bob sending gives "bobalice" plus the suffix; alice sending
			// compares below zero and builds friendName plus localName, again "bobalice" plus the
			// suffix.
			if (localName.CompareTo(friendName) > 0)
			{
				channelName = localName + friendName + ResourceStrings.DecodeString(-1506105159);
			}
			else
			{
				channelName = friendName + localName + ResourceStrings.DecodeString(-1506105159);
			}
			message.Add(channelName);
			message.Add(localName);
			RoomClient.GetInstance().Send(friendName, message);
			// Success is reported as soon as the message is handed to Send, without waiting for
			// any reply from the friend.
			onSuccess(channelName);
		});
	}

	static List<string> GetAcceptedFriendNames(PlayerIOClient.DatabaseArray friends)
	{
		var names = new List<string>();
		for (var i = 0; i < friends.Count; i++)
		{
			// Only entries whose integer field equals 2 are counted; their name field is
			// collected.
			if (friends.GetObject(i).GetInt(ResourceStrings.DecodeString(-1506105170)) == 2)
			{
				names.Add(friends.GetObject(i).GetString(ResourceStrings.DecodeString(-1506105199)));
			}
		}
		return names;
	}

	static PlayerIOClient.DatabaseArray GetOrCreateFriendsArray(PlayerIOClient.DatabaseObject playerObject)
	{
		if (!playerObject.Contains(ResourceStrings.DecodeString(-1506105210)))
		{
			playerObject.Set(ResourceStrings.DecodeString(-1506105210), new PlayerIOClient.DatabaseArray());
		}
		return playerObject.GetArray(ResourceStrings.DecodeString(-1506105210));
	}

	static void LoadPlayerObjects(string[] keys, Action<PlayerIOClient.DatabaseObject[]> onLoaded)
	{
		ServerConnector.GetInstance().RunWithClient(client =>
		{
			// LoadKeysOrCreate creates an object for any key that does not yet exist, so the
			// callback gets one object per key.
			client.BigDB.LoadKeysOrCreate(ResourceStrings.DecodeString(-1506105100), keys, objects => onLoaded(objects));
		});
	}
}

internal sealed class ShareFlags
{
	/// <summary>
	/// Plain flags, all false until set.
	/// </summary>
	public bool IsReady;
	public bool IsActive;
	public bool IsLinked;
	public bool IsLocked;
	public bool IsVisible;
	public bool IsDirty;
}

/// <summary>
/// Answers a server configuration request at once with a default configuration.
/// </summary>
internal sealed class EmptyAnswerRequest : Svelto.ServiceLayer.IAnswerOnComplete<ServerConfig>, ServerConfigRequest, Svelto.ServiceLayer.IServiceRequest
{
	public Svelto.ServiceLayer.IServiceRequest SetAnswer(Svelto.ServiceLayer.IServiceAnswer<ServerConfig> answer)
	{
		_answer = answer;
		return this;
	}

	public void Execute()
	{
		// The answer is called synchronously inside Execute, with a default configuration and no
		// request sent.
		var config = new ServerConfig();
		if (_answer != null && _answer.succeed != null)
		{
			_answer.succeed(config);
		}
	}

	Svelto.ServiceLayer.IServiceAnswer<ServerConfig> _answer;
}

internal struct ClusterData
{
	public uint Id;
	public uint Parent;
	public List<string> Names;
	public List<uint> Ids;

	public ClusterData(uint id)
	{
		Id = id;
		// Parent starts at uint.MaxValue, the value before any parent is assigned.
		Parent = uint.MaxValue;
		Names = new List<string>();
		Ids = new List<uint>();
	}

	/// <summary>
	/// New lists are built so the copy and the original don't share Names or Ids; plain struct
	/// assignment would share them. A default ClusterData has both lists null.
	/// </summary>
	public ClusterData(ClusterData other)
	{
		Id = other.Id;
		Parent = other.Parent;
		Names = new List<string>(other.Names);
		Ids = new List<uint>(other.Ids);
	}
}
