/*
 * Sends event RPCs from the server to one player or to all. Events received from clients are
 * passed to the dispatcher tagged with their sender, which rebroadcasts them. The RPC names and
 * argument orders match the client router's receivers. SetDispatcher must run before any RPC
 * arrives.
 */
using UnityEngine;

public sealed class EventRouterServerUnity : MonoBehaviour
{
	EventDispatcher _service;
	
	internal void SetDispatcher(EventDispatcher service)
	{
		_service = service;
	}

	EventDispatcher service
	{
		get { return _service; }
	}

	public void SendRemoteEventToPlayer(NetworkEvents.NetworkEvent type, NetworkPlayer player, byte[] data)
	{
		// Unlike the client router, this sends without first checking for connections.
		networkView.RPC("ReceiveRemoteEvent", player, ((int)type), data);
	}

	public void SendRemoteEventToPlayer(NetworkEvents.NetworkEvent type, NetworkPlayer player, byte[] data, NetworkViewID viewId)
	{
		networkView.RPC("ReceiveRemoteEventViewId", player, ((int)type), viewId, data);
	}

	public void BroadcastRemoteEventToAllPlayers(NetworkEvents.NetworkEvent type, byte[] data)
	{
		// RPCMode.All includes the sender, so this object's own ReceiveRemoteEvent also runs and
		// hands the event to the local dispatcher.
		networkView.RPC("ReceiveRemoteEvent", RPCMode.All, ((int)type), data);
	}

	public void BroadcastRemoteEventToAllPlayers(NetworkEvents.NetworkEvent type, byte[] data, NetworkViewID viewId)
	{
		networkView.RPC("ReceiveRemoteEventViewId", RPCMode.All, ((int)type), viewId, data);
	}

	[RPC]
	void ReceiveRemoteEvent(int type, byte[] bytes, NetworkMessageInfo messageInfo)
	{
		service.BroadcastPayload<NetworkPlayer>((NetworkEvents.NetworkEvent)type, messageInfo.sender, bytes);        
	}
		
	[RPC]
	void ReceiveRemoteEventViewId(int type, NetworkViewID viewId, byte[] bytes, NetworkMessageInfo messageInfo)
	{
		service.BroadcastPayloadToView<NetworkPlayer>((NetworkEvents.NetworkEvent)type, messageInfo.sender, bytes, viewId);
	}
}
