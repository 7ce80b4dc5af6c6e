/*
 * Forwards connection status callbacks to the network event bus: each handler logs a line with
 * MachineCatalog's default name and invalid index, then publishes the matching NetworkEvent on the
 * EventBase given to the constructor.
 */
using UnityEngine;
using Services.Web;

internal sealed class ConnectionStatusLogger : IConnectionStatusHandlerClient
{
	EventBase _networkService;

	public ConnectionStatusLogger(EventBase networkService)
	{
		_networkService = networkService;
	}

	public void OnConnectionFailed(string failedString)
	{
		Print.Log("OnConnectionFailed(" + failedString + " : " + MachineCatalog.DefaultName + " : " + MachineCatalog.InvalidIndex);
		// Only the failure event carries a payload, the failure text.
		_networkService.Publish(NetworkEvents.NetworkEvent.OnFailedToConnectToServer, failedString);
	}

	public void OnConnectionLost()
	{
		Print.Log("OnConnectionLost(" + MachineCatalog.DefaultName + " : " + MachineCatalog.InvalidIndex);
		_networkService.Publish(NetworkEvents.NetworkEvent.OnConnectionLost);
	}

	public void OnDisconnected()
	{
		Print.Log("OnDisconnected(" + MachineCatalog.DefaultName + " : " + MachineCatalog.InvalidIndex);
		_networkService.Publish(NetworkEvents.NetworkEvent.OnDisconnectedFromServer);
	}
}
