/*
 * Listener for the friend-invite-accepted event that reads the string stored under parameter key 1
 * and passes it to the callback.
 */
using System;
using ExitGames.Client.Photon;

internal sealed class FriendInviteListener : CallbackBase<string>
{
    public FriendInviteListener(Action<string> callback) : base(callback)
    {
    }

    public override FriendEventCode EventCode()
    {
        return FriendEventCode.FriendInviteAccepted;
    }

    protected override void HandleEvent(EventData eventData)
    {
        string friendName = (string)eventData.Parameters[(byte)1];
        InvokeCallback(friendName);
    }
}
