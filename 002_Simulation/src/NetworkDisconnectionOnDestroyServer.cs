/*
 * When its GameObject is destroyed, stops the server connection, skipping the call if no
 * connection was ever set.
 */
using UnityEngine;

public sealed class NetworkDisconnectionOnDestroyServer : MonoBehaviour
{
	void OnDestroy()
	{
		if (GetNetworkConnection() != null)
			GetNetworkConnection ().StopServer();
	}
	
	//external dependency
	public INetworkConnectionServer networkConnection { set { _networkConnection = value; } }
	INetworkConnectionServer _networkConnection;
	INetworkConnectionServer GetNetworkConnection() { return _networkConnection; }
}
