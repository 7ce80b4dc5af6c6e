/*
 * Bridges a NetworkView and an event dispatcher on the client. Outgoing events go to the server as
 * RPCs carrying the event type as an int. Incoming RPCs go to the dispatcher along with the
 * sender. SetDispatcher must be called before any RPC arrives.
 */
using UnityEngine;

public sealed class EventRouterClientUnity : MonoBehaviour
{
	EventDispatcher2 _service;
	
	internal void SetDispatcher(EventDispatcher2 service)
	{
		_service = service;
	}
							
	EventDispatcher2 service
	{
		get { return _service; }
	}

	public void SendRemoteEvent(NetworkEvents.NetworkEvent type, byte[] data)
	{
		// With no connection the event is dropped without notice.
		if(Network.connections.Length > 0)
		{
			networkView.RPC("ReceiveRemoteEvent", RPCMode.Server, ((int)type), data);
		}
	}

	public void SendRemoteEvent(NetworkEvents.NetworkEvent type, byte[] data, NetworkViewID viewId)
	{
		if(Network.connections.Length > 0)
		{
			// Argument order type, viewId, data matches the receiving method's parameter list.
			networkView.RPC("ReceiveRemoteEventViewId", RPCMode.Server, ((int)type), viewId, data);
		}
	}

	[RPC]
	void ReceiveRemoteEvent(int type, byte[] bytes, NetworkMessageInfo messageInfo)
	{
		service.SendPayload<NetworkPlayer>((NetworkEvents.NetworkEvent)type, messageInfo.sender, bytes);        
	}
		
	[RPC]
	void ReceiveRemoteEventViewId(int type, NetworkViewID viewId, byte[] bytes, NetworkMessageInfo messageInfo)
	{
		service.SendPayloadToView<NetworkPlayer>((NetworkEvents.NetworkEvent)type, messageInfo.sender, bytes, viewId);
	}
}
