/*
 * Receives Unity's legacy networking client messages, logs each one, and forwards it to a status
 * handler assigned through the write-only property. A clean disconnect and a lost connection go to
 * separate handler calls.
 */
using UnityEngine;

public sealed class NetworkConnectionEventHandlerUnityClient : MonoBehaviour
{
	//Call by reflection
	private void OnDisconnectedFromServer(NetworkDisconnection info)
	{
		Print.Log(info);
		
		switch(info)
		{
		    case NetworkDisconnection.Disconnected:
				GetConnectionStatusHandler().OnDisconnected();
                break;
		    case NetworkDisconnection.LostConnection:
		    	GetConnectionStatusHandler().OnConnectionLost();
                break;
		}
	}
	
	//Call by reflection
	private void OnFailedToConnect(NetworkConnectionError error)
	{
		Print.Log(error);

		// The handler gets the error enum's name as text, not the enum value, and must already be
		// assigned.
		GetConnectionStatusHandler().OnConnectionFailed(error.ToString());
	}

	//external dependecy
	public IConnectionStatusHandlerClient connectionStatusHandler { set { _connectionStatusHandler = value; } }
	IConnectionStatusHandlerClient _connectionStatusHandler;
	IConnectionStatusHandlerClient GetConnectionStatusHandler() { return _connectionStatusHandler; }
}
