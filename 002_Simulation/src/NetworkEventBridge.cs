/*
 * Bridges remote network events to local commands: handlers subscribe per event on an EventBus,
 * and incoming bytes are turned into the payload type registered for that event and published with
 * the sender's id. Outgoing calls serialize the data once and hand it to the
 * EventRouterServerUnity found or added on NetworkRoot, for one player, a list of players,
 * everyone except one client, or all players. Player ids come from the injected ObjectIdPool,
 * which has to be set before any send or raise.
 */
using PhotonHashtable = ExitGames.Client.Photon.Hashtable;
using System.Collections.Generic;
using System;
using UnityEngine;

internal sealed class NetworkEventBridge : EventDispatcher
{
    private EventBus serverEventHandler;
    private EventRouterServerUnity eventRouter;
    /// <summary>
    /// Maps an event to the payload type built for it on receipt; RaiseEvent and RaiseViewEvent
    /// ignore any event that has no entry here.
    /// </summary>
    private Dictionary<NetworkEvents.NetworkEvent, Type> _eventData = new Dictionary<NetworkEvents.NetworkEvent, Type>();

    public NetworkEventBridge()
    {
        this.serverEventHandler = new EventBus();
        this.eventRouter = NetworkRoot.Instance().GetOrAddComponent<EventRouterServerUnity>();
        // Registration happens in the constructor, so the router holds this instance before
        // PlayerLookup has been injected.
        this.eventRouter.AddEventDelegatesC(this);
    }

    [Svelto.IoC.Inject] public ObjectIdPool PlayerLookup { private get; set; }

    /// <summary>
    /// Subscribes without registering a payload type, so RaiseEvent dispatches this event only if
    /// ListenForTyped has also registered it.
    /// </summary>
    public void ListenFor(NetworkEvents.NetworkEvent remoteEvent, ICommand del)
    {
        this.serverEventHandler.Subscribe<NetworkEvents.NetworkEvent>(remoteEvent, del);
    }

    public void ListenForTyped<T>(NetworkEvents.NetworkEvent remoteEvent, ICommand del) where T : SerializableData
    {
        this.serverEventHandler.Subscribe<NetworkEvents.NetworkEvent>(remoteEvent, del);
        // A later registration for the same event replaces the stored type, so payloads are then
        // built with the last type registered.
        if (_eventData.ContainsKey(remoteEvent))
        {
            _eventData[remoteEvent] = typeof(T);
        }
        else
        {
            _eventData.Add(remoteEvent, typeof(T));
        }
    }

    public void SendEventToPlayer(NetworkEvents.NetworkEvent remoteEvent, int clientId, SerializableData remoteEventData)
    {
        byte[] data = (byte[]) remoteEventData.Serialize();
        this.SendEventToPlayer(remoteEvent, clientId, data);
    }

    public void SendEventToPlayerFromView(NetworkEvents.NetworkEvent remoteEvent, int clientId, NetworkViewEntity remoteEventData)
    {
        byte[] data = (byte[]) remoteEventData.Serialize();
        this.SendEventToPlayer(remoteEvent, clientId, data);
    }

    /// <summary>
    /// Serializes once and reuses the same bytes for each client id in the array.
    /// </summary>
    public void SendEventToPlayers(NetworkEvents.NetworkEvent remoteEvent, int[] clientIds, SerializableData remoteEventData)
    {
        byte[] data = (byte[]) remoteEventData.Serialize();
        for (int i = 0; i < clientIds.Length; i++)
        {
            this.SendEventToPlayer(remoteEvent, clientIds[i], data);
        }
    }

    public void SendEventToPlayersFromView(NetworkEvents.NetworkEvent remoteEvent, int[] clientIds, NetworkViewEntity remoteEventData)
    {
        byte[] data = (byte[]) remoteEventData.Serialize();
        for (int i = 0; i < clientIds.Length; i++)
        {
            this.SendEventToPlayer(remoteEvent, clientIds[i], data);
        }
    }

    public void BroadcastEvent(NetworkEvents.NetworkEvent remoteEvent, SerializableData remoteEventData)
    {
        byte[] data = remoteEventData.Serialize();
        this.eventRouter.BroadcastRemoteEventToAllPlayers(remoteEvent, data);
    }

    public void BroadcastEventFromView(NetworkEvents.NetworkEvent remoteEvent, NetworkViewEntity remoteEventData)
    {
        byte[] data = remoteEventData.Serialize();
        this.eventRouter.BroadcastRemoteEventToAllPlayers(remoteEvent, data, remoteEventData.networkViewId);
    }

    /// <summary>
    /// Sends to each id returned by GetUsedIds except curClient; ids with no live connection are
    /// dropped inside SendEventToPlayer.
    /// </summary>
    public void SendEventToOthers(NetworkEvents.NetworkEvent remoteEvent, int curClient, SerializableData remoteEventData)
    {
        byte[] data = remoteEventData.Serialize();
        var pIDs = PlayerLookup.GetUsedIds();

        foreach (var id in pIDs)
        {
            if (id != curClient)
                this.SendEventToPlayer(remoteEvent, id, data);
        }
    }

    public void RaiseEvent<T>(NetworkEvents.NetworkEvent remoteEvent, T sender, byte[] data)
    {
        if (_eventData.ContainsKey(remoteEvent))
        {
            // The stored type needs a constructor taking a single byte[], because Activator passes
            // data as that one argument; without it Activator throws.
            if (typeof(SerializableData).IsAssignableFrom(_eventData[remoteEvent]))
            {
                SerializableData eventData = Activator.CreateInstance(_eventData[remoteEvent], new object[] { data }) as SerializableData;
                eventData.senderId = PlayerLookup.GetId<T>(sender);
                this.serverEventHandler.Publish<NetworkEvents.NetworkEvent, SerializableData>(remoteEvent, eventData);
            }
            else
            {
                // A type that is not SerializableData runs the subscribed commands with no
                // payload.
                this.serverEventHandler.ExecuteAll<NetworkEvents.NetworkEvent>(remoteEvent);
            }
        }
    }

    public void RaiseViewEvent<T>(NetworkEvents.NetworkEvent remoteEvent, T sender, byte[] data, NetworkViewID id)
    {
        if (_eventData.ContainsKey(remoteEvent))
        {
            NetworkViewEntity eventData = Activator.CreateInstance(_eventData[remoteEvent], new object[] { data }) as NetworkViewEntity;
            eventData.networkViewId = id;
            eventData.senderId = PlayerLookup.GetId<T>(sender);
            this.serverEventHandler.Publish<NetworkEvents.NetworkEvent, NetworkViewEntity>(remoteEvent, eventData);
        }
    }

    private void SendEventToPlayer(NetworkEvents.NetworkEvent remoteEvent, int clientId, byte[] data)
    {
        // The player is resolved from the pool and the event is sent only if its guid matches a
        // current connection; otherwise nothing is sent and no error is raised.
        NetworkPlayer player = PlayerLookup.FindObject<NetworkPlayer>(clientId);
        for (int i = 0; i < Network.connections.Length; i++)
        {
            if (Network.connections[i].guid == player.guid)
            {
                this.eventRouter.SendRemoteEventToPlayer(remoteEvent, player, data);
                break;
            }
        }

    }
}
