/*
 * Listens for the FriendInviteCancelled event, reads the friend name from parameter key 1 and
 * passes it to the callback given at construction.
 */
using ExitGames.Client.Photon;

internal sealed class FriendInviteCancelledListener : CallbackBase<string>
{
	public FriendInviteCancelledListener(global::System.Action<string> callback)
		: base(callback)
	{
	}

	public override FriendEventCode EventCode()
	{
		return FriendEventCode.FriendInviteCancelled;
	}

	protected override void HandleEvent(EventData eventData)
	{
		string friendName = (string)eventData.Parameters[1];
		InvokeCallback(friendName);
	}
}
