/*
 * Drives the hosting side of Unity's legacy Network API: it starts and stops a server and turns
 * player connect and disconnect callbacks into events. Each method logs a message first and then
 * raises a NetworkEvent on the injected EventBase. A player connection is also sent through the
 * EventDispatcher, with the player's id as the target.
 */
using UnityEngine;

internal sealed class NetworkServerConnection : IConnectionStatusHandlerServer, INetworkConnectionServer
{
    private EventBase networkEvents;
    private EventDispatcher eventDispatcher;
    public NetworkServerConnection(EventBase networkEvents, EventDispatcher eventDispatcher)
    {
        this.networkEvents = networkEvents;
        this.eventDispatcher = eventDispatcher;
    }

    public void StartServer(int connections, int port, bool useNat)
    {
        // Starting is ignored unless the peer is fully disconnected. A second call while hosting
        // or connected does nothing and raises no OnServerStarted.
        if (Network.peerType != NetworkPeerType.Disconnected)
        {
            return;
        }

        Print.Log(ResourceStrings.DecodeString(-1506140731));
        Network.InitializeSecurity();
        Network.InitializeServer(connections, port, useNat);
        networkEvents.Dispatch<NetworkEvents.NetworkEvent>(NetworkEvents.NetworkEvent.OnServerStarted);
    }

    public void StopServer()
    {
        Print.Log(ResourceStrings.DecodeString(-1506140737));
        // There is no peer-type check here, so OnServerStopped is raised even if no server was
        // running.
        Network.Disconnect();
        networkEvents.Dispatch<NetworkEvents.NetworkEvent>(NetworkEvents.NetworkEvent.OnServerStopped);
    }

    public void OnPlayerConnected(int playerId)
    {
        Print.Log(ResourceStrings.DecodeString(-1506140759));
        networkEvents.Dispatch<NetworkEvents.NetworkEvent>(NetworkEvents.NetworkEvent.OnPlayerConnectedToServer);
        // The connecting player's id is used both as the Send target and as the payload, wrapped
        // in a ByteValueSerializer.
        eventDispatcher.Send(NetworkEvents.NetworkEvent.OnConnectedToRoom, playerId, new ByteValueSerializer(playerId));
    }

    public void OnPlayerDisconnected(int playerId)
    {
        Print.Log(ResourceStrings.DecodeString(-1506140798));
        // Disconnection only raises a local event carrying the id; nothing is sent through the
        // dispatcher.
        networkEvents.Dispatch<NetworkEvents.NetworkEvent, IndexChangedEventArgs>(NetworkEvents.NetworkEvent.OnPlayerDisconnectedFromServer, new IndexChangedEventArgs(playerId));
    }
}
