using System;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The game server room as the services use it: the room's connection and the client that joined
/// it. Replies are routed to the handlers registered for their message type.
/// </summary>
internal sealed class RoomConnection2
{
    readonly Connection connection;
    readonly Dictionary<string, MessageReceivedEventHandler> handlers = new Dictionary<string, MessageReceivedEventHandler>();

    public RoomConnection2(Connection connection, Client client)
    {
        this.connection = connection;
        connection.OnMessage += Dispatch;
    }

    void Dispatch(object sender, Message message)
    {
        MessageReceivedEventHandler handler;
        if (handlers.TryGetValue(message.Type, out handler))
            handler(sender, message);
    }

    /// <summary>Adds a handler for each message type; handlers already there keep running.</summary>
    public void AddMessageHandler(string[] messageTypes, MessageReceivedEventHandler handler)
    {
        foreach (string type in messageTypes)
        {
            MessageReceivedEventHandler existing;
            handlers[type] = handlers.TryGetValue(type, out existing) ? existing + handler : handler;
        }
    }

    /// <summary>Makes the handler the only one for each message type.</summary>
    public void AddAndClearMessageHandlers(string[] messageTypes, MessageReceivedEventHandler handler)
    {
        foreach (string type in messageTypes)
            handlers[type] = handler;
    }

    /// <summary>Sends the message; a failure to send goes to onError instead of being thrown.</summary>
    public void Send(Message message, Action<Exception> onError)
    {
        try
        {
            connection.Send(message);
        }
        catch (Exception e)
        {
            if (onError != null)
                onError(e);
        }
    }
}
