/*
 * On the server, registers each joining NetworkPlayer in the injected ObjectIdPool. It then
 * reports players joining and leaving to the status handler by their pool id rather than by the
 * NetworkPlayer.
 */
using UnityEngine;
using Svelto.IoC;

public sealed class NetworkConnectionEventHandlerUnityServer : MonoBehaviour
{
	//Call by reflection
	private void OnPlayerConnected(NetworkPlayer player)
	{
		// Registration must come before GetId so the new player already has an id.
		Players.Register<NetworkPlayer>(player);
		
		GetConnectionStatusHandler().OnPlayerConnected(Players.GetId<NetworkPlayer>(player));
	}
	
	//Call by reflection
	private void OnPlayerDisconnected(NetworkPlayer player)
	{
		// Looks up the id that was assigned when this player connected.
		GetConnectionStatusHandler().OnPlayerDisconnected(Players.GetId<NetworkPlayer>(player));
	}

	//external dependency
	[Inject] 
    internal ObjectIdPool Players { private get { return _players; } set { _players = value; } }
	ObjectIdPool _players;

	public IConnectionStatusHandlerServer connectionStatusHandler { set { _connectionStatusHandler = value; } }
	IConnectionStatusHandlerServer _connectionStatusHandler;
	IConnectionStatusHandlerServer GetConnectionStatusHandler() { return _connectionStatusHandler; }
}
