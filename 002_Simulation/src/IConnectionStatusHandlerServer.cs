/// <summary>
/// Told by NetworkConnectionEventHandlerUnityServer when a player joins or leaves the server.
/// </summary>
public interface IConnectionStatusHandlerServer
{
	void OnPlayerConnected(int playerId);
	void OnPlayerDisconnected(int playerId);
}
