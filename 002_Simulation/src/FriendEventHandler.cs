/*
 * Serves as a base for friend event handlers: Dispatch forwards event data to the subclass's
 * HandleEvent, and EventCode names the event that subclass handles.
 */
using ExitGames.Client.Photon;
internal abstract class FriendEventHandler
{
	public abstract FriendEventCode EventCode();

	protected abstract void HandleEvent(EventData eventData);

	public void Dispatch(EventData eventData)
	{
		HandleEvent(eventData);
	}
}
