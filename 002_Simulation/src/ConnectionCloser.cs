/*
 * When the application quits, walks every Connection in the public dictionary and disconnects each
 * one that is non-null and still connected; the string keys are never read.
 */
using System.Collections.Generic;

using PlayerIOClient;

using UnityEngine;

internal sealed class ConnectionCloser : MonoBehaviour
{
    public Dictionary<string, Connection> connections = new Dictionary<string, Connection>();
    public ConnectionCloser()
    {
    }
    private void OnApplicationQuit()
    {
        foreach (Connection connection in this.connections.Values)
        {
            if (connection != null && connection.Connected)
            {
                connection.Disconnect();
            }
        }
    }
}
