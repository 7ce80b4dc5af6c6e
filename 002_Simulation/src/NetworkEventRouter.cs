/*
 * Routes network events between a sender and an EventBus of commands. Outgoing data objects are
 * serialized once and sent through the injected sender, either per player or with target 0.
 * Incoming bytes are rebuilt into the data type that the typed RegisterListener<T> recorded for
 * the event, through that type's byte[] constructor, and published to the event's subscribers.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

internal sealed class NetworkEventRouter : EventDispatcher
{
	private EventBus _eventBus;
	private Dictionary<NetworkEvents.NetworkEvent, Type> _eventDataTypes = new Dictionary<NetworkEvents.NetworkEvent, Type>();

	public NetworkEventRouter()
	{
		_eventBus = new EventBus();
	}

	[Inject]
	public EventDispatcher2 eventSender { private get; set; }

	public void RegisterListener(NetworkEvents.NetworkEvent networkEvent, ICommand command)
	{
		_eventBus.Subscribe(networkEvent, command);
	}

	public void RegisterListener<T>(NetworkEvents.NetworkEvent networkEvent, ICommand command) where T : SerializableData
	{
		_eventBus.Subscribe(networkEvent, command);
		// The last typed registration wins: a later call for the same event replaces the recorded
		// type for all its subscribers.
		_eventDataTypes[networkEvent] = typeof(T);
	}

	public void SendEvent(NetworkEvents.NetworkEvent networkEvent, int playerId, SerializableData eventData)
	{
		byte[] data = eventData.Serialize();
		eventSender.SendEvent<int>(networkEvent, playerId, data);
	}

	public void SendEvent(NetworkEvents.NetworkEvent networkEvent, int[] playerIds, SerializableData eventData)
	{
		byte[] data = eventData.Serialize();
		// The same serialized buffer is reused for every player id in the array.
		foreach (int playerId in playerIds)
		{
			eventSender.SendEvent<int>(networkEvent, playerId, data);
		}
	}

	public void SendEvent(NetworkEvents.NetworkEvent networkEvent, SerializableData eventData)
	{
		byte[] data = eventData.Serialize();
		eventSender.SendEvent<int>(networkEvent, 0, data);
	}

	public void SendEventToValidPlayer(NetworkEvents.NetworkEvent networkEvent, int playerId, SerializableData eventData)
	{
		// Skips target id 0, the value the broadcast overload passes.
		if (playerId == 0)
		{
			return;
		}
		byte[] data = eventData.Serialize();
		eventSender.SendEvent<int>(networkEvent, playerId, data);
	}

	public void OnEventReceived<T>(NetworkEvents.NetworkEvent networkEvent, T sender, byte[] data)
	{
		// Events with no recorded type are ignored here, even if untyped listeners subscribed to
		// them.
		if (!_eventDataTypes.ContainsKey(networkEvent))
		{
			return;
		}
		if (typeof(SerializableData).IsAssignableFrom(_eventDataTypes[networkEvent]))
		{
			// Activator needs a public constructor taking one byte[]; without one, CreateInstance
			// throws MissingMethodException.
			SerializableData eventData = Activator.CreateInstance(_eventDataTypes[networkEvent], new object[] { data }) as SerializableData;
			_eventBus.Publish(networkEvent, eventData);
		}
		else
		{
			_eventBus.ExecuteAll(networkEvent);
		}
	}

	public void OnNetworkViewEventReceived<T>(NetworkEvents.NetworkEvent networkEvent, T sender, byte[] data, NetworkViewID viewId)
	{
		if (_eventDataTypes.ContainsKey(networkEvent))
		{
			// The recorded type must derive from NetworkViewEntity, because the result of the
			// as-cast is dereferenced on the next line.
			NetworkViewEntity entity = Activator.CreateInstance(_eventDataTypes[networkEvent], new object[] { data }) as NetworkViewEntity;
			entity.networkViewId = viewId;
			entity.ownerId = 0;
			_eventBus.Publish(networkEvent, entity);
		}
	}
}
