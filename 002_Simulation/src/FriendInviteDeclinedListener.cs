/*
 * Listens for the friend-invite-declined event and passes the username read from event parameter 1
 * to the callback given at construction.
 */
using System;
using ExitGames.Client.Photon;

internal sealed class FriendInviteDeclinedListener : CallbackBase<string>
{
	public FriendInviteDeclinedListener(Action<string> onInviteDeclined) : base(onInviteDeclined)
	{
	}

	public override FriendEventCode EventCode()
	{
		return FriendEventCode.FriendInviteDeclined;
	}

	protected override void HandleEvent(EventData eventData)
	{
		string username = (string)eventData.Parameters[1];
		InvokeCallback(username);
	}
}
