/// <summary>
/// Told by NetworkConnectionEventHandlerUnityClient how the client's server connection ends.
/// </summary>
public interface IConnectionStatusHandlerClient
{
	void OnConnectionFailed(string failedString);
	void OnConnectionLost();
	void OnDisconnected();
}
