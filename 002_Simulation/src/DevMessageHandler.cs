/*
 * Shows developer text from room messages of one message type in a view. It subscribes to the room
 * client once dependencies are injected and unsubscribes when the framework is destroyed.
 */
using PlayerIOClient;
using Svelto.Context;

internal sealed class DevMessageHandler : InjectableBehaviour, IWaitForFrameworkDestruction
{
    public DevMessageView MessageView;

    /// <summary>
    /// Static, so every instance shares the duplicate check. It is updated only when text is
    /// actually shown, and empty text is ignored.
    /// </summary>
    private static string lastMessage = string.Empty;

    public void OnDependenciesInjected()
    {
        RoomClient.GetInstance().AddMessageListener(OnMessageReceived);
    }

    public void OnFrameworkDestroyed()
    {
        RoomClient.GetInstance().RemoveMessageListener(OnMessageReceived);
    }

    private void OnMessageReceived(Message message)
    {
        if (message.Type == ResourceStrings.DecodeString(-1506109265))
        {
            string text = message.GetString(0u);
            if (MessageView != null && text != lastMessage && text.Length > 0)
            {
                MessageView.SetMessage(text);
                lastMessage = text;
            }
        }
    }
}
