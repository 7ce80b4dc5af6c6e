/// <summary>
/// The server side of the battle connection, started by the network bootstrap and stopped by
/// NetworkDisconnectionOnDestroyServer.
/// </summary>
public interface INetworkConnectionServer
{
	void StartServer(int connections, int port, bool useNat);
	void StopServer();
}
