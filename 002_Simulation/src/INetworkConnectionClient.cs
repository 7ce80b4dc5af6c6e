/// <summary>
/// The client side of the battle server connection, opened by the network bootstrap and closed by
/// NetworkDisconnectionOnDestroyClient.
/// </summary>
public interface INetworkConnectionClient
{
	void Connect(string address, int port);
	void Disconnect();
}
