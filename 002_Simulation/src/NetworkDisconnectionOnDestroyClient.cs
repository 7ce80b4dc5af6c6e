/*
 * When its GameObject is destroyed, disconnects the client connection, but only if one was set
 * through the write-only property.
 */
using UnityEngine;

public sealed class NetworkDisconnectionOnDestroyClient : MonoBehaviour
{
	void OnDestroy()
	{
		if (GetNetworkConnection() != null)
			GetNetworkConnection().Disconnect();
	}
	
	//external dependency
	public INetworkConnectionClient networkConnection { set { _networkConnection = value; } }
	INetworkConnectionClient _networkConnection;
	INetworkConnectionClient GetNetworkConnection() { return _networkConnection; }
}
