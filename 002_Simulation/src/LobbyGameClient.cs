/*
 * Holds the event objects for the lobby game connection; InitializeEvents creates an ObjectIdPool
 * and a PhotonEvents dispatcher and gives the pool to the dispatcher.
 */
using UnityEngine;

public sealed class LobbyGameClient : MonoBehaviour
{
	private EventDispatcher2 _photonEvents;
	private ObjectIdPool _mainPhotonBehaviour;
	private EventBase connection;

	private void InitializeEvents()
	{
		_mainPhotonBehaviour = new ObjectIdPool();
		_photonEvents = new PhotonEvents();
		((PhotonEvents)_photonEvents).MainPhotonBehaviour = _mainPhotonBehaviour;
	}

	private void LogStart()
	{
		Print.Log("LobbyGameClient start");
	}
}
