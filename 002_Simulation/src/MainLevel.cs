/*
 * Composition root for this level. The constructor connects the room client, starts the
 * main-thread dispatcher and string table, binds the services into a ContextContainer, and then
 * builds the screens, engines, tickables and components that SystemRoot drives. Binding must
 * finish before SetUpEngineRoot, because that method only resolves instances from the container.
 * When the framework reports it is initialized, the container is notified and ConfigFlags starts
 * the initial world. MonoBehaviours reported from the Unity side are injected from the same
 * container, and those that are IComponents are also registered with SystemRoot.
 */
using System;
using Framework.ES;
using Framework.Tick;
using Mothership;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// The class implements both context interfaces itself, so it binds itself under each of them and
/// receives the MonoBehaviour add and remove notifications.
/// </summary>
public sealed class MainLevel : SystemRoot, IEntitySystemContext, IUnityContext, ICompositionRoot
{
	//Interns
	GameObjectFactory gameObjectFactory;
	//Properties
	public IContainer container { get; set; }
	//Functions
	public MainLevel():base( new PublicUnityAPI() )
	{
		// Any failure during start-up is logged and then rethrown, so the hub does not come up
		// partly wired.
		try
		{
			// Connecting comes first, so a failed connection aborts start-up before any binding is
			// made.
			RoomClient.GetInstance().Connect();
			// MainThreadCaller is initialised before anything can queue work onto the main thread.
			// It reuses its helper GameObject if one already exists.
			MainThreadCaller.Init();
			
			StringTableLoader.InitializeStringTable();
			
			// Order matters: SetUpEngineRoot only builds from bindings made here.
			SetUpIoCContainer();
			SetUpEngineRoot();
	    }
	    catch (Exception e)
	    {
			Debug.LogError(e);
			throw;
		}
	}
	/// <summary>
	/// Three binding forms are used. AsSingle(instance) registers an object already created,
	/// AsSingle&lt;T&gt;() maps the bound type to implementation T, and AsSingle() binds a concrete
	/// type to itself. Each binding is resolved later through Build.
	/// </summary>
	private void SetUpIoCContainer()
	{
		container = new ContextContainer();
		// The level registers itself, so any type that depends on IUnityContext or
		// IEntitySystemContext receives this object.
		this.container.Bind<IUnityContext>().AsSingle(this);
		this.container.Bind<IEntitySystemContext>().AsSingle(this);
		this.container.Bind<MonoBehaviourFactory>().AsSingle(new MonoBehaviourFactory(this));
		this.gameObjectFactory = new GameObjectFactory(this);
		this.container.Bind<GameObjectFactory>().AsSingle(this.gameObjectFactory);
		// Chat is created explicitly because it needs the Mothership scope argument, while
		// MainSimulation binds the same type with ChatScope.Battle.
		this.container.Bind<ChatController>().AsSingle(new ChatController(ChatScope.Mothership));
		this.container.Bind<ChatChannelRegistry>().AsSingle(new ChatChannelRegistry());
		this.container.Bind<IServiceRequestFactory>().AsSingle<ServiceRelationRegistry>();
		// The ticker is the tick engine inherited from SystemRoot, so everything that asks for
		// ITicker shares the base class's engine instead of a new one.
		this.container.Bind<ITicker>().AsSingle<ITicker>(this.tickEngine);
		this.container.Bind<ICubeCatalog>().AsSingle<CubeCatalog>();
		this.container.Bind<IEditorCubeFactory>().AsSingle<StaticCubeFactory>();
		this.container.Bind<ISimulationCubeFactory>().AsSingle<SimulationCubeFactory>();
		this.container.Bind<CubeDisconnector>().AsSingle<CubeManager>();
		this.container.Bind<CubeEventHub>().AsSingle<BlockGrid>();
		this.container.Bind<DependencyContainer>().AsSingle<CommandFactory>();
		this.container.Bind<ICubeHolder>().AsSingle<CubeSelectionModel>();
		this.container.Bind<ICursorMode>().AsSingle<CursorMode>();
		this.container.Bind<CubeSelector>().AsSingle<PlacementRaycastState>();
		this.container.Bind<CubeDepotStorage>().AsSingle<CubeStockTracker>();
		this.container.Bind<ICubeDepotData>().AsSingle<CubeDepotData>();
		this.container.Bind<IWallet>().AsSingle<Wallet>();
		this.container.Bind<CubeTypeProvider>().AsSingle<CubeTypeCatalogLoader>();
		this.container.Bind<IUnlockedItemsData>().AsSingle<UnlockedItemsData>();
		// Only one IScreenComponent implementation is bound, and the platform picks it:
		// GalaxyCashScreen unless the build targets an external store, in which case
		// StoreCashScreen is used. SetUpEngineRoot registers whichever one is bound as a screen.
		if (!PlatformSettings.GetInstance().IsExternalStore())
		{
			this.container.Bind<IScreenComponent>().AsSingle<GalaxyCashScreen>();
		}
		else
		{
			this.container.Bind<IScreenComponent>().AsSingle<StoreCashScreen>();
		}
		// ConfigFlags is the implementation behind IDispatchWorldSwitching, and
		// OnFrameworkInitialized relies on this mapping.
		this.container.Bind<IDispatchWorldSwitching>().AsSingle<ConfigFlags>();
		this.container.Bind<ITimeScaleHandler>().AsSingle<EmptyBoolHandler>();
		this.container.Bind<IPlayerLevel>().AsSingle<PlayerLevel>();
		this.container.Bind<IPlayerLevelData>().AsSingle<LevelUpDataProvider>();
		this.container.Bind<ITierData>().AsSingle<TierDataProvider>();
		this.container.Bind<ITotalRPEarned>().AsSingle<TotalRPEarnedTracker>();
		this.container.Bind<IRobotTier>().AsSingle<RobotTier>();
		this.container.Bind<IRobotRanking>().AsSingle<RobotRanking>();
		this.container.Bind<IPlayerLevelAdvancementController>().AsSingle<PlayerLevelProgressController>();
		this.container.Bind<CpuMinimumService>().AsSingle<PlayerPowerTracker>();
		this.container.Bind<ICubeRegistry>().AsSingle<CubeRegistry>();
		this.container.Bind<IMachineTeleportAudio>().AsSingle<MachineTeleportAudioFabric>();
		this.container.Bind<IPauseMenuController>().AsSingle<PauseMenuController2>();
		// From here on, concrete types are bound to themselves.
		this.container.Bind<CubeInventory>().AsSingle();
		this.container.Bind<CubeCategoryData>().AsSingle();
		this.container.Bind<CubeDepotLoader>().AsSingle();
		this.container.Bind<GunService>().AsSingle();
		this.container.Bind<ConnectedCubeHighlighter>().AsSingle();
		this.container.Bind<BuildHistory>().AsSingle();
		this.container.Bind<CubePlacementController>().AsSingle();
		this.container.Bind<CubeTypeService>().AsSingle();
		this.container.Bind<MothershipRepairController>().AsSingle();
		this.container.Bind<CubeCatalog>().AsSingle();
		this.container.Bind<SpecialItems>().AsSingle();
		this.container.Bind<MothershipSizeTracker>().AsSingle();
		this.container.Bind<HeartbeatSender>().AsSingle();
		this.container.Bind<ObsoleteCubesGuard>().AsSingle();
		this.container.Bind<PlacementRaycastState>().AsSingle();
		this.container.Bind<GridMoveCoordinator>().AsSingle();
		this.container.Bind<UIListenerEngine>().AsSingle();
		this.container.Bind<ActivationValidator>().AsSingle();
		this.container.Bind<CubePathfinder>().AsSingle();
		this.container.Bind<DrivingSeatTracker>().AsSingle();
		this.container.Bind<InventoryScreen>().AsSingle();
		this.container.Bind<SelectionNotifier>().AsSingle();
		this.container.Bind<StoreScreen>().AsSingle();
		this.container.Bind<TechTreeScreen>().AsSingle();
		this.container.Bind<TopBarController>().AsSingle();
		this.container.Bind<SettingsScreenComponent>().AsSingle();
		this.container.Bind<LoadingScreen>().AsSingle();
		this.container.Bind<Options>().AsSingle();
		this.container.Bind<GuiScreenManager>().AsSingle();
		this.container.Bind<AvatarVisibilityController>().AsSingle();
		this.container.Bind<GameAudioSettings>().AsSingle();
		this.container.Bind<NewItemsAnnouncer>().AsSingle();
		this.container.Bind<PauseMenuTrigger>().AsSingle();
		this.container.Bind<ServiceLoader>().AsSingle();
		this.container.Bind<ConnectionStatus>().AsSingle();
		this.container.Bind<DevMessageHandler>().AsSingle();
		this.container.Bind<InventoryModel>().AsSingle();
		this.container.Bind<ControlsScreenController>().AsSingle();
		this.container.Bind<RPCQueue>().AsSingle();
		this.container.Bind<CoinPurchaseController>().AsSingle();
		this.container.Bind<FrameworkEvents>().AsSingle();
		this.container.Bind<GarageComponent>().AsSingle();
		this.container.Bind<TeleportDataHolder>().AsSingle();
		this.container.Bind<ScoreReceiver>().AsSingle();
		this.container.Bind<BattleCountdownPresenter>().AsSingle();
		// ConfigFlags is also bound under its own type, and DisconnectSwitchEngine is built from
		// this binding.
		this.container.Bind<ConfigFlags>().AsSingle();
		this.container.Bind<RoboData>().AsSingle();
		this.container.Bind<ElapsedSecondsTimer>().AsSingle();
		this.container.Bind<PlayerInfo>().AsSingle();
		this.container.Bind<PremiumScreenComponent>().AsSingle();
		this.container.Bind<PremiumPurchaseController>().AsSingle();
		this.container.Bind<MultiplayerRoomClient>().AsSingle();
		this.container.Bind<CursorController>().AsSingle();
		this.container.Bind<PracticeModeComponent>().AsSingle();
		this.container.Bind<PlatoonCoordinator>().AsSingle();
		this.container.Bind<ConfirmationDialog>().AsSingle();
		this.container.Bind<LoginHandler>().AsSingle();
		this.container.Bind<FriendInviteService>().AsSingle();
		this.container.Bind<ErrorPopupPresenter>().AsSingle();
		this.container.Bind<LogForwarder>().AsSingle();
		this.container.Bind<MegabotPlacementGuard>().AsSingle();
		this.container.Bind<VolumeSettingsService>().AsSingle();
		this.container.Bind<MessageView>().AsSingle();
		this.container.Bind<ProfanityFilter>().AsSingle();
		this.container.Bind<GarageReloadHotkey>().AsSingle();
		this.container.Bind<InputProvider>().AsSingle();
		this.container.Bind<ErrorDialogService>().AsSingle();
		this.container.Bind<TechTreeController>().AsSingle();
		this.container.Bind<GarageModelController>().AsSingle();
		this.container.Bind<FirstVictoryBonusPresenter>().AsSingle();
		this.container.Bind<SellRobotController>().AsSingle();
		this.container.Bind<RestrictionPolicy>().AsSingle();
		this.container.Bind<StorePresenter>().AsSingle();
		this.container.Bind<FriendsLeaderboardController>().AsSingle();
		this.container.Bind<ServiceRequestSender>().AsSingle();
		this.container.Bind<ClearCoreMerger>().AsSingle();
		this.container.Bind<CubeConnectionSystem>().AsSingle();
		this.container.Bind<CubeConnectionColorizer>().AsSingle();
		this.container.Bind<IncompatibleCubeTracker>().AsSingle();
		this.container.Bind<CubeDebugger>().AsSingle();
		this.container.Bind<RoomJoinService>().AsSingle();
		this.container.Bind<RobotTierMonitor>().AsSingle();
		this.container.Bind<GargeSlotSync>().AsSingle();
		this.container.Bind<AudioStateSync>().AsSingle();
		this.container.Bind<PlacementGlitchDetector>().AsSingle();
		this.container.Bind<FloatPairChannel>().AsSingle();
		this.container.Bind<FrameworkDependencyHandler>().AsSingle();
		this.container.Bind<PlayerProfile>().AsSingle();
		this.container.Bind<BossCooldownTimer>().AsSingle();
		this.container.Bind<PromoCodeRedeemer>().AsSingle();
		this.container.Bind<EnterCodeScreenController>().AsSingle();
		this.container.Bind<GameObjectPool>().AsSingle();
		this.container.Bind<Mothership.WeaponsUsedTracker>().AsSingle();
		this.container.Bind<GargeSlotsUsedTracker>().AsSingle();
		this.container.Bind<ServiceLoadingStarter>().AsSingle();
		this.container.Bind<ProgressionNotifier>().AsSingle();
	}
	/// <summary>
	/// Resolves the bound services and hands them to SystemRoot as screens, engines, tickables and
	/// components. It needs every binding from SetUpIoCContainer in place.
	/// </summary>
	private void SetUpEngineRoot()
	{
		// Built once and passed to CharacterInputPlugin below.
		var cursorMode = container.Build<ICursorMode>();
		var screenManager = container.Build<GuiScreenManager>();
		// The two interface entries are cast with as, so an implementation that is not a GuiScreen
		// would leave null in its slot of the array.
		screenManager.RegisterScreens( new GuiScreen[] { container.Build<IPauseMenuController>() as GuiScreen,
															container.Build<TechTreeScreen>(),
															container.Build<InventoryScreen>(),
															container.Build<StoreScreen>(),
															container.Build<SettingsScreenComponent>(),
															container.Build<ControlsScreenController>(),
															container.Build<GarageComponent>(),
															container.Build<RestrictionPolicy>(),
															container.Build<BattleCountdownPresenter>(),
															container.Build<IScreenComponent>() as GuiScreen,
															container.Build<ScoreReceiver>(),
															container.Build<PremiumScreenComponent>(),
															container.Build<ServiceLoader>(),
															container.Build<ConnectionStatus>(),
															container.Build<PracticeModeComponent>(),
															container.Build<TopBarController>(),
															container.Build<LoadingScreen>(),
															container.Build<InputProvider>(),
															container.Build<ErrorDialogService>(),
															container.Build<EnterCodeScreenController>() });
		// GameSetupEngine receives Options and the four input plugins in this array order.
		AddEngine( new GameSetupEngine( container.Build<Options>(),
		                                new IInputPlugin[] { new CharacterInputPlugin(cursorMode),
															 new MouseInputPlugin(),
															 new InputDispatcher(),
															 new EditingInputPlugin() } ) );
		// SeatPromptEngine gets the factory field directly instead of an instance built by the
		// container.
		AddEngine( new SeatPromptEngine( gameObjectFactory ) );
		AddEngine( new DisconnectSwitchEngine( container.Build<ConfigFlags>() ) );
		// ShortcutScreenTicker wraps the same screen manager that received the screens above.
		AddTickable( new ShortcutScreenTicker( screenManager ) );
		AddTickable( container.Build<HeartbeatSender>() );
		AddTickable( container.Build<RPCQueue>() );
		AddTickable( container.Build<CoinPurchaseController>() );
		AddTickable( container.Build<PremiumPurchaseController>() );
		AddTickable( container.Build<ConfirmationDialog>() );
		AddTickable( container.Build<ErrorPopupPresenter>() );
		AddTickable( container.Build<RobotTierMonitor>() );
		// BossCooldownTimer is built here and again for EnterPlanetDialogueInputHandler. Because
		// of the AsSingle binding, the handler gets the same timer that is being ticked.
		AddTickable( container.Build<BossCooldownTimer>() );
		// ControlsScreenController is both a registered screen and a tickable.
		AddTickable( container.Build<ControlsScreenController>() );
		// Constructed by hand because it needs the screen manager, the boss cooldown timer and the
		// player profile. AddComponent below then injects any remaining dependencies.
		EnterPlanetDialogueInputHandler enterPlanetDialogueInputHandler = new EnterPlanetDialogueInputHandler( screenManager,
		                                                                                                       container.Build<BossCooldownTimer>(),
		                                                                                                       container.Build<PlayerProfile>() );
		AddComponent( enterPlanetDialogueInputHandler );
		AddComponent( container.Build<UIListenerEngine>() );
		// CursorModeEngine is not bound, so it is created with new and filled by Inject before it
		// is registered.
		AddComponent( container.Inject<CursorModeEngine>( new CursorModeEngine() ) );
		SetupMessageTaskActionsMap();
		// These two singletons receive the factory and the screen manager last, after every screen
		// has been registered.
		MaintenanceNotifier.GetInstance().Initialize( gameObjectFactory, screenManager );
		ErrorWindow.Init( gameObjectFactory );
	}
	/// <summary>
	/// The results of Build are discarded. The calls exist so the container creates these objects
	/// during start-up instead of when something first asks for them.
	/// </summary>
	private void SetupMessageTaskActionsMap()
	{
		container.Build<Mothership.WeaponsUsedTracker>();
		container.Build<GargeSlotsUsedTracker>();
		container.Build<ServiceLoadingStarter>();
		container.Build<ProgressionNotifier>();
		container.Build<FriendsLeaderboardController>();
		container.Build<CubeConnectionColorizer>();
		container.Build<IncompatibleCubeTracker>();
		container.Build<AudioStateSync>();
		container.Build<FrameworkDependencyHandler>();
		container.Build<MothershipRepairController>();
		container.Build<PauseMenuTrigger>();
	}
	/// <summary>
	/// Formats as ISO 8601 with seven fractional-second digits. The separators are quoted so
	/// culture-specific date and time separators are never substituted. K appends Z for UTC values,
	/// the local offset such as +02:00 for local values, and nothing for unspecified ones.
	/// </summary>
	public string GetTimestamp(DateTime value)
	{
		return value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss.fffffffK");
	}
	/// <summary>
	/// A full garbage collection runs first. SystemRoot and then the container are notified, and
	/// only after that does ConfigFlags start the initial world, so every service is already
	/// initialised when the world switch begins.
	/// </summary>
	public void OnFrameworkInitialized()
	{
		Print.LogWarning( "Framework initialized!" );
		GC.Collect();
		base.OnFrameworkInitialized();
		(container as ContextContainer).NotifyFrameworkInitialized();
		// The as cast yields null unless IDispatchWorldSwitching is still bound to ConfigFlags.
		ConfigFlags dispatchWorldSwitching = container.Build<IDispatchWorldSwitching>() as ConfigFlags;
		dispatchWorldSwitching.StartInitialWorld();
	}
	/// <summary>
	/// As in OnFrameworkInitialized, SystemRoot is notified before the container.
	/// </summary>
	public void OnFrameworkDestroyed()
	{
		base.OnFrameworkDestroyed();
		(container as ContextContainer).NotifyFrameworkDeinitialized();
	}
	/// <summary>
	/// An IComponent is injected and registered through AddComponent. Any other MonoBehaviour is
	/// only injected, which fills its dependencies without registering it with SystemRoot.
	/// </summary>
	public void OnMonobehaviourAdded(MonoBehaviour component)
	{
		if (component as IComponent != null)
			AddComponent(component as IComponent);
		else
			container.Inject<MonoBehaviour>(component);
	}
	/// <summary>
	/// Only IComponents are unregistered, since other MonoBehaviours were never registered.
	/// </summary>
	public void OnMonobehaviourRemoved(MonoBehaviour component)
	{
		if (component as IComponent != null)
			RemoveComponent(component as IComponent);
	}
	/// <summary>
	/// Injection happens before registration, so the component already has its dependencies when
	/// SystemRoot first receives it.
	/// </summary>
	public void AddComponent(IComponent component)
	{
		container.Inject<IComponent>(component);
		base.AddComponent(component);
	}
	/// <summary>
	/// Only unregisters from SystemRoot; nothing is undone in the container.
	/// </summary>
	public void RemoveComponent(IComponent component)
	{
		base.RemoveComponent(component);
	}
}
