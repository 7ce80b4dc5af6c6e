/// <summary>
/// Wraps Unity's legacy Network API and reports connection changes through eventBase. Connect acts
/// only when disconnected: it raises the connecting-to-server and connecting-to-room events, logs,
/// then calls Network.Connect. Disconnect acts only when a connection exists: it raises the
/// room-disconnecting, room-disconnected and server-disconnecting events, then logs and calls
/// Network.Disconnect. The events therefore fire before the underlying call runs.
/// </summary>
internal sealed class NetworkConnectionAdapter : INetworkConnectionClient
{
	private EventBase eventBase;

	public NetworkConnectionAdapter(EventBase events)
	{
		eventBase = events;
	}

	public void Connect(string address, int port)
	{
		if (UnityEngine.Network.peerType != UnityEngine.NetworkPeerType.Disconnected)
		{
			return;
		}
		eventBase.__n7e1ae1aba550c1fa4e9065bd<NetworkEvents.NetworkEvent>(NetworkEvents.NetworkEvent.OnConnectingToServer);
		eventBase.__n7e1ae1aba550c1fa4e9065bd<NetworkEvents.NetworkEvent>(NetworkEvents.NetworkEvent.OnConnectingToRoom);
		Print.Log(ResourceStrings.DecodeString(-1506140841));
		UnityEngine.Network.Connect(address, port);
	}

	public void Disconnect()
	{
		if (UnityEngine.Network.peerType == UnityEngine.NetworkPeerType.Disconnected)
		{
			return;
		}
		eventBase.__n7e1ae1aba550c1fa4e9065bd<NetworkEvents.NetworkEvent>(NetworkEvents.NetworkEvent.OnDisconnectingFromRoom);
		eventBase.__n7e1ae1aba550c1fa4e9065bd<NetworkEvents.NetworkEvent>(NetworkEvents.NetworkEvent.OnDisconnectedFromRoom);
		eventBase.__n7e1ae1aba550c1fa4e9065bd<NetworkEvents.NetworkEvent>(NetworkEvents.NetworkEvent.OnDisconnectingFromServer);
		Print.Log(ResourceStrings.DecodeString(-1506140692));
		UnityEngine.Network.Disconnect();
	}
}
