/*
 * Bridges network traffic and a local EventBus. Outgoing events are serialized to bytes and sent
 * to all peers through NetworkDispatcher. Incoming bytes are rebuilt as the event type registered
 * for that event, tagged with the sender's id from ObjectIds, and published to the subscribers.
 * Only the generic AddEventListener records a type, and incoming events with no recorded type are
 * dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

sealed internal class NetworkEventRouter : EventDispatcher2
{
    private EventBus eventBus;
	/// <summary>
	/// Holds one type per event; a later generic registration replaces the earlier one.
	/// </summary>
	private Dictionary<NetworkEvents.NetworkEvent, Type> eventTypes = new Dictionary<NetworkEvents.NetworkEvent, Type>();

    [Svelto.IoC.Inject]
    public EventDispatcher NetworkDispatcher
    {
        private get;
        set;
    }

    [Svelto.IoC.Inject]
    public ObjectIdPool ObjectIds
    {
        private get;
        set;
    }

    public NetworkEventRouter()   //ctor
    {
        eventBus = new EventBus();
    }

	public void AddEventListener(NetworkEvents.NetworkEvent eventType, ICommand command)
	{
		eventBus.Subscribe(eventType, command);
	}

	public void AddEventListener<EventClas>(NetworkEvents.NetworkEvent eventType, ICommand command)
    where EventClas : SerializableData
	{
		eventBus.Subscribe(eventType, command);

        if(eventTypes.ContainsKey(eventType) == true)
        {
            eventTypes[eventType] = typeof(EventClas);
        }
        else
        {
            eventTypes.Add(eventType, typeof(EventClas));
        }
	}

    public void SendEventToAll(NetworkEvents.NetworkEvent eventType, SerializableData machineEvent)
    {
        Byte[] buffer = machineEvent.ToByteArray();

        NetworkDispatcher.SendMessageToPeers<int>(eventType, 0, buffer);
    }

	public void SendEventToAllStreaming(NetworkEvents.NetworkEvent eventType, NetworkViewEntity machine)
	{
        Byte[] buffer = machine.ToByteArray();

        NetworkDispatcher.SendMessageToPeersStreaming<int>(eventType, 0, buffer, machine.networkViewId);
	}

    public void ReceiveEventFromAll<T>( NetworkEvents.NetworkEvent eventType, T networkType, byte[] data )
    {
        var id = ObjectIds.GetId<T>(networkType);

        if (eventTypes.ContainsKey(eventType) == true)
        {
            if (typeof(SerializableData).IsAssignableFrom(eventTypes[eventType]) == true)
            {
                // The registered type needs a public constructor that takes the byte array alone,
                // or Activator throws.
                SerializableData machineEvent = Activator.CreateInstance(eventTypes[eventType], new object[] { data }) as SerializableData;
                machineEvent.SenderNetworkId = id;
                eventBus.Publish(eventType, machineEvent);
            }
            else
            {
                // A registered type that is not SerializableData runs the subscribers with no
                // payload.
                eventBus.ExecuteAll(eventType);
            }
        }
    }

    public void ReceiveEventFromAllStreaming<T>( NetworkEvents.NetworkEvent eventType, T networkType, byte[] data, NetworkViewID networkViewId )
    {
        int id = ObjectIds.GetId<T>(networkType);

        if (eventTypes.ContainsKey(eventType) == true)
        {
            NetworkViewEntity machineEvent = Activator.CreateInstance(eventTypes[eventType], new object[] { data }) as NetworkViewEntity;
            // The view id comes from the transport argument and is set after construction, so it
            // overrides anything the constructor set.
            machineEvent.networkViewId = networkViewId;
            machineEvent.SenderNetworkId = id;
            eventBus.Publish(eventType, machineEvent);
        }
    }
}
