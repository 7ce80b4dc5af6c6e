/*
 * Wires the client networking at construction. BuildMediators creates the local event bus, the
 * dispatchers and the PlayerIO connection, and BindMediators subscribes commands built by the
 * dependency container to their events. SetCachedComponentServices then attaches sync and
 * disconnect components to the network root. The order matters because binding and component setup
 * use what BuildMediators created; Start then opens the connection.
 */
using System;
using Svelto.IoC;

internal sealed class NetworkBootstrapper : INetworkInitialisation
{
    IContainer               container;
    INetworkConnectionClient networkConnection;
    EventBase                localNetMediator;
    NetworkEventRouter       syncNetMediator;
    EventDispatcher          PIO;
    DependencyContainer      injections;

    public NetworkBootstrapper(IContainer container)
    {
        this.container = container;

        this.BuildMediators();
        this.BindMediators();
        this.SetCachedComponentServices();
    }

    public void Start()
    {
        this.networkConnection.Connect(string.Empty, 0);
    }

    private void SetCachedComponentServices()
    {
        NetworkMachineSyncUnityClient netSyncClient = NetworkRoot.Instance().GetOrAddComponent<NetworkMachineSyncUnityClient>();

        // Inject fills the component's dependencies from the same container.
        this.container.Inject(netSyncClient);

        NetworkDisconnectionOnDestroyClient disconnector = NetworkRoot.Instance().GetOrAddComponent<NetworkDisconnectionOnDestroyClient>();

        // Gives the disconnect component the connection created in BuildMediators.
        disconnector.networkConnection = this.networkConnection;
    }

    private void BuildMediators()
    {
        this.localNetMediator = new EventBus();
        this.injections = this.container.Build<DependencyContainer>();
        this.PIO = this.container.Build<EventDispatcher>();
        // The as cast yields null when the built EventDispatcher2 is not a NetworkEventRouter, and
        // the next line would then throw.
        this.syncNetMediator = this.container.Build<EventDispatcher2>() as NetworkEventRouter;
        this.syncNetMediator.dataReceiverServerClient = this.PIO;

        // The connection gets both the local bus and the PIO dispatcher that the sync router also
        // uses.
        this.networkConnection = new NetworkConnectionPlayerIOClient(this.localNetMediator, this.PIO);
    }

    private void BindMediators()
    {
        this.BindNetworkEventMediators(this.localNetMediator);
        this.BindSyncMediators(this.syncNetMediator);
    }

    //here the injections are associated with the mediator events and deserialisators
    private void BindSyncMediators(EventDispatcher2 mediator)
    {
        // Events on the sync router and on PIO each get a handler built by the dependency
        // container. OnSpawnPointFreed is built with the local bus as its constructor argument.
        mediator.Subscribe<ByteValueSerializer>(NetworkEvents.NetworkEvent.OnConnectedToRoom, injections.Build<RequestSpawnPointCommand>());
        mediator.Subscribe<PositionRotationMessage>(NetworkEvents.NetworkEvent.FreeSpawnPoint, injections.Build<OnSpawnPointFreed>
                                  (new object[1] {localNetMediator}));

        this.PIO.Subscribe<SpawnPointRequestData>(NetworkEvents.NetworkEvent.RequestSpawnPoint, injections.Build<RequestSpawnPointReceived>());
        this.PIO.Subscribe<MovingPointRecord>(NetworkEvents.NetworkEvent.FireWeapon, injections.Build<DeserializeWeaponFire>());
        this.PIO.Subscribe<MovingBlockRecord>(NetworkEvents.NetworkEvent.NanoBeamFire, injections.Build<DeserializeBeamFire>());
    }

    //here the injections are associated with the mediator events
    private void BindNetworkEventMediators(EventBase mediator)
    {
        // Two separate handlers are subscribed to OnMachineSpawned on the local bus.
        mediator.Subscribe<NetworkEvents.NetworkLocalEvent>(NetworkEvents.NetworkLocalEvent.OnMachineSpawned,
                                                           injections.Build<RegisterMachineCommand>());
        mediator.Subscribe<NetworkEvents.NetworkLocalEvent>(NetworkEvents.NetworkLocalEvent.OnMachineSpawned,
                                                           injections.Build<RegisterAnyNewMachine>());
    }
}
