/*
 * Thin wrapper over a PlayerIO Connection that forwards message and disconnect handler
 * registration, handler removal and sending.
 */
using PlayerIOClient;

internal sealed class ConnectionWrapper
{
    private Connection _connection;

    public ConnectionWrapper(Connection connection)
    {
        _connection = connection;
    }

    public void AddMessageHandler(MessageReceivedEventHandler handler)
    {
        _connection.AddOnMessage(handler);
    }

    public void AddDisconnectHandler(DisconnectEventHandler handler)
    {
        _connection.AddOnDisconnect(handler);
    }

    public void RemoveHandlers(MessageReceivedEventHandler messageHandler, DisconnectEventHandler disconnectHandler)
    {
        _connection.OnMessage -= messageHandler;
        _connection.OnDisconnect -= disconnectHandler;
    }

    public void Send(Message message)
    {
        _connection.Send(message);
    }

    /// <summary>
    /// False when no connection was given, as well as when the connection reports it is not
    /// connected.
    /// </summary>
    public bool IsConnected()
    {
        return _connection != null && _connection.Connected;
    }
}
