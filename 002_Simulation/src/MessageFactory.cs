/*
 * Passes the message type and two strings straight to PlayerIO's Message.Create.
 */
using PlayerIOClient;

internal sealed class MessageFactory
{
    public static Message CreateMessage(string type, string first, string second)
    {
        return Message.Create(type, first, second);
    }
}
