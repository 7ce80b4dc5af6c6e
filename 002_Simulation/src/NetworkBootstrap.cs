/*
 * Sets up the client side of the multiplayer network layer at construction. It creates the event
 * buses, connection objects and Unity components, then registers one handler per incoming server
 * event and per local network event. Handlers are built through a DependencyContainer resolved
 * from the IoC container, so they receive their dependencies by injection, with any extra argument
 * such as the local event bus or the data sender passed in explicitly. Nothing connects until
 * Start is called.
 */
using System;
using UnityEngine;
using Svelto.IoC;
using Svelto.Context;

sealed class NetworkBootstrap : INetworkInitialisation
{
    public NetworkBootstrap(IEntitySystemContext entitySystemFactory, IContainer container, MonoBehaviourFactory monoBehaviourFactory)
    {
        _entitySystemFactory = entitySystemFactory;
        _monoBehaviourFactory = monoBehaviourFactory;
        _container = container;

        // Services are created before Initialise because its steps read _networkConnection,
        // _dataSender and both event buses.
        CreateRequiredServices();
        Initialise();
    }

    void InitialiseScriptableObjects()
    {
        _container.Inject(NetworkRoot.Instance().GetOrAddComponent<NetworkMachineSyncUnityClient>());
        _container.Inject(NetworkRoot.Instance().GetOrAddComponent<ServerTimeClientTicker>());
        // GetOrAddComponent is called again inside the builder lambda, so the factory gets the
        // ticker from the network root each time it builds one.
        _monoBehaviourFactory.Build<ServerTimeClientTicker>(() => NetworkRoot.Instance().GetOrAddComponent<ServerTimeClientTicker>());

        // The disconnection component gets the same connection object that Start later connects.
        NetworkRoot.Instance().GetOrAddComponent<NetworkDisconnectionOnDestroyClient>().networkConnection = _networkConnection;
    }

    void CreateRequiredServices()
    {
        // Local events travel on a plain EventBus created here, while server events go through an
        // EventDispatcher2 resolved from the container.
        _networkEventsLocal = new EventBus();

        _networkEvents = _container.Build<EventDispatcher2>();
        _screenListener = _container.Build<DependencyContainer>();

        CreateNetworkComponents();
    }

    void CreateNetworkComponents()
    {
        // The connection adapter and the status logger both take the local bus that
        // InitialiseLocalEvents subscribes to.
        _networkConnection = new NetworkConnectionAdapter(_networkEventsLocal);
        _networkConnectionHandlerClient = new ConnectionStatusLogger(_networkEventsLocal);
        GameObject betaFailObj = new GameObject(ResourceStrings.DecodeString(-1506115616));
        NetworkConnectionEventHandlerUnityClient networkConnectionEventHandlerUnityClient = betaFailObj.AddComponent<NetworkConnectionEventHandlerUnityClient>();
        networkConnectionEventHandlerUnityClient.connectionStatusHandler = _networkConnectionHandlerClient;

        GameObject snapShotObj = new GameObject(ResourceStrings.DecodeString(-1506115621));
        // The return value of Inject is kept as the data sender handed to the spawn-data handler
        // in InitialiseLocalEvents.
        _dataSender = _container.Inject(snapShotObj.AddComponent<DataSenderClientUnity>());
    }

    void Initialise()
    {
        // Every field these steps read was set by CreateRequiredServices, which the constructor
        // runs first.
        AddSubsystems();
        InitialiseScriptableObjects();
        InitialiseLocalEvents();
        InitialiseEvents();
    }

    void AddSubsystems()
    {
        _entitySystemFactory.AddComponent(new ClientContexts());
    }

    void InitialiseEvents()
    {
        //IMPORTANT: we catch em all!
        _networkEvents.Add<ByteValueSerializer>(NetworkEvents.NetworkEvent.OnConnectedToRoom, _screenListener.Construct<RequestSpawnPointCommand>());
        _networkEvents.Add<PositionRotationMessage>(NetworkEvents.NetworkEvent.FreeSpawnPoint, _screenListener.Construct<NetworkEvent_FreeSpawnPointClient>(_networkEventsLocal));
        _networkEvents.Add<NewMachineData>(NetworkEvents.NetworkEvent.RegisterNewMachine, _screenListener.Construct<NetworkEvent_RegisterNewMachineClient>());
        _networkEvents.Add<PlayerSnapshot>(NetworkEvents.NetworkEvent.RegisterExistingMachine, _screenListener.Construct<NetworkEvent_RegisterExistingMachineClient>());
        _networkEvents.Add<ITargetProvider>(NetworkEvents.NetworkEvent.ClientUnregistered, _screenListener.Construct<RemoveCubeCommand>());
        _networkEvents.Add<CommandPayload>(NetworkEvents.NetworkEvent.OnServerReceivedInputChange, _screenListener.Construct<PayloadCommand>());
        _networkEvents.Add<RecordBase>(NetworkEvents.NetworkEvent.DestroyCube, _screenListener.Construct<NetworkEvent_DestroyCubeClient>());
        _networkEvents.Add<PlayerStateSnapshot>(NetworkEvents.NetworkEvent.FireWeaponEffect, _screenListener.Construct<WeaponSpawnCommand>());
        _networkEvents.Add<WeaponFireData>(NetworkEvents.NetworkEvent.FireMiss, _screenListener.Construct<FireWeaponCommand2>());
        _networkEvents.Add<RailGunStateData>(NetworkEvents.NetworkEvent.RailGunState, _screenListener.Construct<NetworkEvent_RailGunStateClient>());
        _networkEvents.Add<CommandData>(NetworkEvents.NetworkEvent.NanoBeamFireState, _screenListener.Construct<ServerRequestCommand>());
        _networkEvents.Add<BlockRecordBase>(NetworkEvents.NetworkEvent.NanoBeamHits, _screenListener.Construct<NetworkEvent_NanoBeamHitsClient>());
        _networkEvents.Add<FloatValueSerializer>(NetworkEvents.NetworkEvent.TimeToGameStart, _screenListener.Construct<NavigateToTargetCommand>());
        _networkEvents.Add<FloatValueSerializer>(NetworkEvents.NetworkEvent.CurrentGameTime, _screenListener.Construct<NetworkEvent_GameCurrentTimeClient>());
        _networkEvents.Add<ByteValueSerializer>(NetworkEvents.NetworkEvent.EndGame, _screenListener.Construct<NetworkEvent_EndGameClient>());
        _networkEvents.Add<ByteValueSerializer>(NetworkEvents.NetworkEvent.GameWon, _screenListener.Construct<VictoryScreenPresenter>());
        _networkEvents.Add<ByteValueSerializer>(NetworkEvents.NetworkEvent.GameLost, _screenListener.Construct<TeamDefeatFlow>());
        _networkEvents.Add<CompressedTransformState>(NetworkEvents.NetworkEvent.TeamBaseState, _screenListener.Construct<NetworkEvent_TeamBaseStateClient>());
        _networkEvents.Add<CompressedTransformState>(NetworkEvents.NetworkEvent.TeamBaseCaptureStart, _screenListener.Construct<BlockMessageCommand>());
        _networkEvents.Add<CompressedTransformState>(NetworkEvents.NetworkEvent.TeamBaseCaptureReset, _screenListener.Construct<DeactivateCommand>());
        _networkEvents.Add<CompressedTransformState>(NetworkEvents.NetworkEvent.TeamBaseCaptureStop, _screenListener.Construct<ItemLoaderCommand>());
        _networkEvents.Add<CompressedTransformState>(NetworkEvents.NetworkEvent.TeamBaseSectionComplete, _screenListener.Construct<ItemUseCommand>());
        _networkEvents.Add<CompressedTransformState>(NetworkEvents.NetworkEvent.TeamBaseFinalSectionComplete, _screenListener.Construct<NetworkEvent_TeamBaseFinalSectionCompleteClient>());
        _networkEvents.Add<CompressedTransformState>(NetworkEvents.NetworkEvent.TeamBaseInitialise, _screenListener.Construct<BurstFireCommand>());
        _networkEvents.Add<PingPacket>(NetworkEvents.NetworkEvent.GetClientPings, _screenListener.Construct<NetworkEvents_GetClientPingsClient>());
        _networkEvents.Add<PingPacket>(NetworkEvents.NetworkEvent.SetClientPing, _screenListener.Construct<NetworkEvents_SetClientPingClient>());
        _networkEvents.Add<ByteValueSerializer>(NetworkEvents.NetworkEvent.OnClientExitWorld, _screenListener.Construct<ConditionalInsertCommand>());
        // The connection-degraded handler gets a GameObjectFactory resolved from the container as
        // an extra argument.
        _networkEvents.Add<ModeDataSerializer>(NetworkEvents.NetworkEvent.WarnPlayer, _screenListener.Construct<NetworkEvents_PlayerConnectionDegradedClient>(_container.Build<GameObjectFactory>()));
        _networkEvents.Add<BaseThreatData>(NetworkEvents.NetworkEvent.PlayerThreateningBase, _screenListener.Construct<ConditionalActionExecutor>());
        _networkEvents.Add<ByteValueSerializer>(NetworkEvents.NetworkEvent.RemoteEnemySpotted, _screenListener.Construct<NetworkEvents_RemoteEnemySpottedClient>());
        _networkEvents.Add<IBaseRPSource>(NetworkEvents.NetworkEvent.DestroyHealCubesPointsAwarded, _screenListener.Construct<AwardPlayerRPCommand>());
        _networkEvents.Add<BytePair>(NetworkEvents.NetworkEvent.ConfirmedKill, _screenListener.Construct<CommandExecutor>());
    }

    void InitialiseLocalEvents()
    {
        // OnMachineSpawned has three subscribers: machine registration, spawn audio, and the
        // handler that receives _dataSender.
        _networkEventsLocal.Subscribe(NetworkEvents.NetworkLocalEvent.OnMachineSpawned, _screenListener.Construct<RegisterMachineCommand>());
        _networkEventsLocal.Subscribe(NetworkEvents.NetworkLocalEvent.OnMachineSpawned, _screenListener.Construct<NetworkEvent_PlayerSpawnAudioClient>());
        _networkEventsLocal.Subscribe(NetworkEvents.NetworkLocalEvent.OnMachineSpawned, _screenListener.Construct<NetworkEvent_PlayerUpdateComponentsSendDataUnityClient>(_dataSender));

        // Connection loss and connection failure are subscribed on the local bus even though their
        // ids come from NetworkEvent, and each handler gets a GameObjectFactory from the
        // container.
        _networkEventsLocal.Subscribe(NetworkEvents.NetworkEvent.OnConnectionLost, _screenListener.Construct<DisconnectErrorHandler>(_container.Build<GameObjectFactory>()));
        _networkEventsLocal.Subscribe(NetworkEvents.NetworkEvent.OnFailedToConnectToServer, _screenListener.Construct<NetworkEvents_OnFailedToConnectToServerClient>(_container.Build<GameObjectFactory>()));
    }

    /// <summary>
    /// Set by the constructor and CreateNetworkComponents; none is reassigned after construction.
    /// </summary>
    IEntitySystemContext _entitySystemFactory;
    Svelto.Context.MonoBehaviourFactory _monoBehaviourFactory;
    IContainer _container;
    INetworkConnectionClient _networkConnection;
    IConnectionStatusHandlerClient _networkConnectionHandlerClient;

    DataSenderClientUnity _dataSender;

    EventDispatcher2 _networkEvents;
    /// <summary>
    /// Typed as EventBase but holds the EventBus created in CreateRequiredServices.
    /// </summary>
    EventBase _networkEventsLocal;
    DependencyContainer _screenListener;

    #region INetworkInitialisation
    public void Start()
    {
        // Keeps the application updating while unfocused, so the connection is still serviced in
        // the background.
        Application.runInBackground = true;

        // Connects with the catalog's default name and its invalid index.
        _networkConnection.Connect(MachineCatalog.DefaultName, MachineCatalog.InvalidIndex);
    }
    #endregion INetworkInitialisation
}
