/*
 * Disconnects every still-connected PlayerIO connection in its public list when the application
 * quits, skipping null entries.
 */
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;
internal sealed class ConnectionCloser2 : MonoBehaviour
{
	public List<Connection> connections = new List<Connection>();

	private void OnApplicationQuit()
	{
		foreach (Connection connection in connections)
		{
			if (connection != null && connection.Connected)
			{
				connection.Disconnect();
			}
		}
	}
}
