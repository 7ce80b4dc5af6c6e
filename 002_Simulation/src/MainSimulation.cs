/*
 * Composition root for the battle scene, wired like MainLevel but with a service set chosen by
 * ConfigFlags.IsMultiplayer. The constructor binds the general services and then the network
 * services, builds the engines, tickables and components, and finally forces creation of services
 * that nothing else pulls in. Many bindings exist in only one mode, and the later Build calls test
 * the same flag, so the two must agree. Network start-up is deferred: after the framework
 * initializes, a level-load listener starts either the local or the online bootstrap.
 */
using System;
using Framework.ES;
using Framework.Tick;
using Mothership;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

public sealed class MainSimulation : SystemRoot, IEntitySystemContext, IUnityContext, ICompositionRoot
{
	//Interns
	GameObjectFactory gameObjectFactory;
	//Properties
	public IContainer container { get; set; }
	//Functions
	public MainSimulation():base( new PublicUnityAPI() )
	{
		// Unlike MainLevel, no room connection is made here and failures are not caught.
		StringTableLoader.InitializeStringTable();
		MainThreadCaller.Init();
		
		// The four steps must stay in this order. SetUpEngineRoot and SetUpOther build types bound
		// by both earlier methods; for example, BattleReport is bound in SetUpNetworkBindings and
		// built in SetUpOther.
		SetUpIoCContainer();
		SetUpNetworkBindings();
		SetUpEngineRoot();
		SetUpOther();
	}
	private void SetUpIoCContainer()
	{
		container = new ContextContainer();
		
		container.Bind<IUnityContext>().AsSingle(this);
		container.Bind<IEntitySystemContext>().AsSingle(this);
		container.Bind<MonoBehaviourFactory>().AsSingle(new MonoBehaviourFactory(this));
		gameObjectFactory = new GameObjectFactory(this);
		container.Bind<GameObjectFactory>().AsSingle(gameObjectFactory);
		// Multiplayer sends service requests through ServiceRelationRegistry, as MainLevel does.
		// Otherwise they go to ServerSimulationRequestFactory.
		if (ConfigFlags.IsMultiplayer())
			container.Bind<IServiceRequestFactory>().AsSingle<ServiceRelationRegistry>();
		else
		{
			container.Bind<IServiceRequestFactory>().AsSingle<ServerSimulationRequestFactory>();
		}
		// As in MainLevel, ITicker is the tick engine inherited from SystemRoot.
		container.Bind<ITicker>().AsSingle<ITicker>(tickEngine);
		container.Bind<ICubeCatalog>().AsSingle<CubeCatalog>();
		container.Bind<CubeEventHub>().AsSingle<BlockGrid>();
		container.Bind<ISimulationCubeFactory>().AsSingle<SimulationCubeFactory>();
		container.Bind<ICursorMode>().AsSingle<CursorMode>();
		container.Bind<DependencyContainer>().AsSingle<CommandFactory>();
		container.Bind<IDispatchWorldSwitching>().AsSingle<ConfigFlags>();
		container.Bind<IPlayerLevel>().AsSingle<PlayerLevel>();
		container.Bind<IPlayerLevelData>().AsSingle<LevelUpDataProvider>();
		container.Bind<IRobotRanking>().AsSingle<RobotRanking>();
		container.Bind<IRobotTier>().AsSingle<RobotTier>();
		container.Bind<ITierData>().AsSingle<TierDataProvider>();
		container.Bind<ITeleportCooldownController>().AsSingle<TeleportCooldownController>();
		container.Bind<IMachineTeleportAudio>().AsSingle<MachineTeleportAudioFabric>();
		// This binds TimeScaleController, where MainLevel binds EmptyBoolHandler.
		container.Bind<ITimeScaleHandler>().AsSingle<TimeScaleController>();
		container.Bind<ITotalRPEarned>().AsSingle<TotalRPEarnedTracker>();
		container.Bind<IPlayerLevelAdvancementController>().AsSingle<PlayerLevelProgressController>();
		container.Bind<CubeCatalog>().AsSingle();
		container.Bind<HeartbeatSender>().AsSingle();
		container.Bind<BoundsCalculator>().AsSingle();
		container.Bind<MachineSpawner>().AsSingle();
		container.Bind<CubeRemovalService>().AsSingle();
		container.Bind<CubeDamageDistributor>().AsSingle();
		container.Bind<ConnectivityNotifier>().AsSingle();
		container.Bind<ContactNotifier>().AsSingle();
		container.Bind<ContactResolver>().AsSingle();
		container.Bind<ContactStore>().AsSingle();
		container.Bind<ChunkPhysicsController>().AsSingle();
		container.Bind<CubeCountTracker>().AsSingle();
		container.Bind<ServiceRetryHandler>().AsSingle();
		container.Bind<TeleportDataHolder>().AsSingle();
		container.Bind<AIMindFactory>().AsSingle();
		container.Bind<MovementForceSender>().AsSingle();
		container.Bind<PlayerAccountStatus>().AsSingle();
		container.Bind<PremiumPurchaseController>().AsSingle();
		container.Bind<MasterController>().AsSingle();
		container.Bind<MachineBuilder2>().AsSingle();
		container.Bind<ConfigFlags>().AsSingle();
		container.Bind<Options>().AsSingle();
		container.Bind<GuiScreenManager>().AsSingle();
		container.Bind<WeaponManager>().AsSingle();
		container.Bind<AimZoomController>().AsSingle();
		container.Bind<DevMessageHandler>().AsSingle();
		container.Bind<CountdownEffects>().AsSingle();
		container.Bind<GameAudioSettings>().AsSingle();
		container.Bind<KillBonusNotifier>().AsSingle();
		container.Bind<AudioStateController>().AsSingle();
		container.Bind<CubeEventRelay>().AsSingle();
		container.Bind<RPCQueue>().AsSingle();
		container.Bind<SettingsService>().AsSingle();
		container.Bind<CubeTypeService>().AsSingle();
		container.Bind<GameObjectPool>().AsSingle();
		container.Bind<VisibleOnScreenManager>().AsSingle();
		container.Bind<CursorController>().AsSingle();
		container.Bind<VolumeSettingsService>().AsSingle();
		container.Bind<MessageView>().AsSingle();
		container.Bind<IWeaponRegistry>().AsSingle();
		container.Bind<ProfanityFilter>().AsSingle();
		container.Bind<StatusBroadcaster>().AsSingle();
		container.Bind<MinimapRadarController>().AsSingle();
		container.Bind<RadarEventHub>().AsSingle();
		container.Bind<RailGunAudioPlayer>().AsSingle();
		container.Bind<ResourceManager>().AsSingle();
		container.Bind<RequestScheduler>().AsSingle();
		container.Bind<EnemyRadarTracker>().AsSingle();
		container.Bind<RadarJammerTracker>().AsSingle();
		container.Bind<PlayerHealthBarPresenter>().AsSingle();
		container.Bind<ScreenShakeController>().AsSingle();
		container.Bind<SinusoidalOffsetTicker>().AsSingle();
		container.Bind<CubeLights>().AsSingle();
		container.Bind<CubeLegManager>().AsSingle();
		container.Bind<LevelLoadNotifier>().AsSingle();
		container.Bind<PartHealthController>().AsSingle();
		container.Bind<CubeSequencer>().AsSingle();
		container.Bind<ExplosionAnimateController>().AsSingle();
		container.Bind<RechargeRegistry>().AsSingle();
		container.Bind<FloatPairChannel>().AsSingle();
		container.Bind<ServerGateway>().AsSingle();
		container.Bind<ShipBatchLoader>().AsSingle();
		container.Bind<HeatHazard>().AsSingle();
		container.Bind<DelayCalculator>().AsSingle();
		container.Bind<SpottedEnemyTracker>().AsSingle();
		container.Bind<WeatherNotifier>().AsSingle();
		container.Bind<ProgressWatcher>().AsSingle();
		container.Bind<DeferredActionQueue>().AsSingle();
		// These services exist only in multiplayer, including the radar and bonus trackers, chat,
		// InputProvider and this pause menu. Later code ticks, registers or builds several of them
		// only under the same flag.
		if (ConfigFlags.IsMultiplayer())
		{
			container.Bind<IMatchListener>().AsSingle<ServiceEventRelay>();
			container.Bind<RadarDetectionTracker>().AsSingle();
			container.Bind<BattleStatsTracker>().AsSingle();
			container.Bind<DefenseBonusTracker>().AsSingle();
			container.Bind<HealBonusTracker>().AsSingle();
			container.Bind<AssistBonusTracker>().AsSingle();
			container.Bind<CoroutineBase>().AsSingle<LabelTextUpdater>();
			container.Bind<IItemService>().AsSingle();
			container.Bind<AudioStateController2>().AsSingle();
			container.Bind<CooldownTimer2>().AsSingle();
			container.Bind<ICommandExecutor>().AsSingle();
			container.Bind<IPauseMenuController>().AsSingle<PauseMenuController>();
			// Chat is scoped to Battle and, like the channel registry, is bound as an instance
			// already created.
			container.Bind<ChatController>().AsSingle(new ChatController(ChatScope.Battle));
			container.Bind<InputProvider>().AsSingle();
			container.Bind<ChatChannelRegistry>().AsSingle(new ChatChannelRegistry());
			container.Bind<PlayerInfo>().AsSingle();
		}
		else
		{
			// Offline mode binds its own match listener, pause menu and label updater, plus two
			// services that SetUpOther builds only offline.
			container.Bind<IMatchListener>().AsSingle<MatchEventRelay>();
			container.Bind<IPauseMenuController>().AsSingle<PauseMenuPresenter>();
			container.Bind<CoroutineBase>().AsSingle<CubeLabelUpdater>();
			container.Bind<PendingFrameAction>().AsSingle();
			container.Bind<CubeWeightTracker>().AsSingle();
		}
	}
	/// <summary>
	/// Machine and game-state sync services are bound for both modes first, then the event
	/// dispatchers and server time client are chosen by mode. EventDispatcher is bound only
	/// offline.
	/// </summary>
	private void SetUpNetworkBindings()
	{
		container.Bind<SpawnPointRegistry>().AsSingle();
		container.Bind<GameStateService>().AsSingle();
		container.Bind<PoolRegistry>().AsSingle();
		container.Bind<ClientMachineSyncService>().AsSingle();
		container.Bind<INetworkCubeFactory>().AsSingle<CubeFactory>();
		container.Bind<AimRecorder>().AsSingle();
		container.Bind<MachineUpdaterRegistry>().AsSingle();
		container.Bind<MachineRegistry>().AsSingle();
		container.Bind<GameStateService2>().AsSingle();
		container.Bind<TeamStatsPresenter>().AsSingle();
		container.Bind<ObjectIdPool>().AsSingle();
		if (!ConfigFlags.IsMultiplayer())
		{
			container.Bind<EventDispatcher2>().AsSingle<NetworkEventRouter>();
			container.Bind<EventDispatcher>().AsSingle<OfflineEventDispatcher>();
			container.Bind<IServerTimeClient>().AsSingle<OfflineServerTimeClient>();
		}
		else
		{
			container.Bind<EventDispatcher2>().AsSingle<RemoteEventRouter>();
			container.Bind<IServerTimeClient>().AsSingle<ServerTimeClient>();
			// BattleReport and LobbyPlayerList are bound only online, and SetUpOther builds
			// BattleReport under the same flag.
			container.Bind<BattleReport>().AsSingle();
			container.Bind<LobbyPlayerList>().AsSingle();
		}
	}
	/// <summary>
	/// The pause menu is always registered as a screen, and InputProvider is added only online
	/// because it is bound only in multiplayer.
	/// </summary>
	private void SetUpEngineRoot()
	{
		var cursorMode = container.Build<ICursorMode>();
		var screenManager = container.Build<GuiScreenManager>();
		if (!ConfigFlags.IsMultiplayer())
			screenManager.RegisterScreens( new GuiScreen[] { container.Build<IPauseMenuController>() as GuiScreen } );
		else
			screenManager.RegisterScreens( new GuiScreen[] { container.Build<IPauseMenuController>() as GuiScreen,
															 container.Build<InputProvider>() } );
		// Same plugins as MainLevel, but here InputDispatcher comes second, before
		// MouseInputPlugin.
		AddEngine( new GameSetupEngine( container.Build<Options>(),
		                                new IInputPlugin[] { new CharacterInputPlugin(cursorMode),
															 new InputDispatcher(),
															 new MouseInputPlugin(),
															 new EditingInputPlugin() } ) );
		// Built through the interface, which resolves to ConfigFlags by the binding in
		// SetUpIoCContainer.
		AddEngine( new DisconnectSwitchEngine( container.Build<IDispatchWorldSwitching>() ) );
		// Builds GuiScreenManager again instead of reusing screenManager. The AsSingle binding
		// makes it the same manager.
		AddTickable( new GuiScreenTicker( container.Build<GuiScreenManager>() ) );
		AddTickable( container.Build<HeartbeatSender>() );
		AddTickable( container.Build<RPCQueue>() );
		AddTickable( container.Build<MovementForceSender>() );
		AddTickable( container.Build<PremiumPurchaseController>() );
		AddTickable( container.Build<ResourceManager>() );
		AddTickable( container.Build<RequestScheduler>() );
		AddTickable( container.Build<CubeSequencer>() );
		AddTickable( container.Build<ExplosionAnimateController>() );
		AddTickable( container.Build<SinusoidalOffsetTicker>() );
		
		// CubeLegManager runs on both the frame tick and the physics tick, so it is built once and
		// registered twice.
		CubeLegManager cubeLegManager = container.Build<CubeLegManager>();
		AddTickable( cubeLegManager );
		AddPhysicallyTickable( cubeLegManager );
		// SpottedEnemyTracker is both ticked and registered as a component, and registration also
		// injects it.
		SpottedEnemyTracker spottedEnemyTracker = container.Build<SpottedEnemyTracker>();
		AddTickable( spottedEnemyTracker );
		AddComponent( spottedEnemyTracker );
        // Every type ticked in this branch is bound only in multiplayer, except GameStateService2,
        // which SetUpNetworkBindings binds in both modes.
        if (ConfigFlags.IsMultiplayer())
        {
			AddTickable( container.Build<DefenseBonusTracker>() );
	        AddTickable( container.Build<BattleStatsTracker>() );
	        AddTickable( container.Build<CooldownTimer2>() );
	        AddTickable( container.Build<GameStateService2>() );
	        // ConfigPublisher and SettingsLoader have no bindings, so they are created with new
	        // and injected before they are registered.
	        AddComponent( container.Inject<ConfigPublisher>( new ConfigPublisher() ) );
	        AddComponent( container.Inject<SettingsLoader>( new SettingsLoader() ) );
	    }
		AddComponent( container.Build<MasterController>() );
		AddComponent( container.Build<AimZoomController>() );
	}
	/// <summary>
	/// Builds services only to create them and discards the results. Each mode branch matches
	/// bindings made only for that mode.
	/// </summary>
	private void SetUpOther()
	{
		container.Build<KillBonusNotifier>();
		container.Build<AudioStateController>();
		// Built through its interface, which maps to PlayerLevelProgressController.
		container.Build<IPlayerLevelAdvancementController>();
		container.Build<PartHealthController>();
		container.Build<RechargeRegistry>();
		container.Build<PlayerAccountStatus>();
		container.Build<ServiceRetryHandler>();
		if (ConfigFlags.IsMultiplayer())
		{
			container.Build<RadarDetectionTracker>();
			container.Build<HealBonusTracker>();
			container.Build<AssistBonusTracker>();
			container.Build<AudioStateController2>();
			container.Build<BattleReport>();
		}
		else
		{
			container.Build<PendingFrameAction>();
			container.Build<CubeWeightTracker>();
		}
	}
	/// <summary>
	/// Unlike MainLevel, the maintenance notifier and error window are set up here, after the
	/// container is notified, and no initial world is started.
	/// </summary>
	public void OnFrameworkInitialized()
	{
		GC.Collect();
		base.OnFrameworkInitialized();
		(container as ContextContainer).NotifyFrameworkInitialized();
		// SetUpEngineRoot has already registered the screens of the manager passed here.
		MaintenanceNotifier.GetInstance().Initialize( gameObjectFactory, container.Build<GuiScreenManager>() );
		ErrorWindow.Init( gameObjectFactory );
		if (ConfigFlags.IsMultiplayer())
		{
			// The team HUD and chat HUD are created only online.
			DisplayUIRoots();
		}
		// Starting the network waits for the level-load event registered here.
		SetupMonoBehavioursWhichWantsToBeSetUpLater();
		// Setting the flag to false and then to true leaves the cursor locked, whatever its state
		// was before.
		Screen.lockCursor = false;
		Screen.lockCursor = true;
	}
	/// <summary>
	/// SystemRoot is notified before the container, as on initialization.
	/// </summary>
	public void OnFrameworkDestroyed()
	{
		base.OnFrameworkDestroyed();
		(container as ContextContainer).NotifyFrameworkDeinitialized();
	}
	/// <summary>
	/// Same routing as MainLevel: IComponents are injected and registered, while other
	/// MonoBehaviours are only injected.
	/// </summary>
	public void OnMonobehaviourAdded(MonoBehaviour component)
	{
		if (component as IComponent != null)
			AddComponent(component as IComponent);
		else
			container.Inject<MonoBehaviour>(component);
	}
	public void OnMonobehaviourRemoved(MonoBehaviour component)
	{
		if (component as IComponent != null)
			RemoveComponent(component as IComponent);
	}
	/// <summary>
	/// Injects before registering, so dependencies are set when SystemRoot receives the component.
	/// </summary>
	public void AddComponent(IComponent component)
	{
		container.Inject<IComponent>(component);
		base.AddComponent(component);
	}
	public void RemoveComponent(IComponent component)
	{
		base.RemoveComponent(component);
	}
	/// <summary>
	/// Builds the team base HUD and chat HUD prefabs through the stored factory.
	/// </summary>
	void DisplayUIRoots()
	{
		gameObjectFactory.Build( Prefabs.Teams.TeamBaseHud );
		gameObjectFactory.Build( Prefabs.Teams.ChatHUD );
	}
	/// <summary>
	/// Both branches use the same notifier and differ only in the callback: StartLocalNetwork
	/// offline and StartOnlineNetwork online.
	/// </summary>
	void SetupMonoBehavioursWhichWantsToBeSetUpLater()
	{
		if (!ConfigFlags.IsMultiplayer())
		{
			var notifier = container.Build<LevelLoadNotifier>();
			notifier.AddLoadedListener( new Action( StartLocalNetwork ) );
		}
		else
		{
			var notifier = container.Build<LevelLoadNotifier>();
			notifier.AddLoadedListener( new Action( StartOnlineNetwork ) );
		}
	}
	/// <summary>
	/// The offline bootstrap needs only the container.
	/// </summary>
	void StartLocalNetwork()
	{
		new NetworkBootstrapper( container ).Start();
	}
	/// <summary>
	/// The online bootstrap gets this context, the container, and a new MonoBehaviourFactory built
	/// on this context, separate from the one bound in SetUpIoCContainer.
	/// </summary>
	void StartOnlineNetwork()
	{
		new NetworkBootstrap( this, container, new MonoBehaviourFactory( this ) ).Start();
	}
}
