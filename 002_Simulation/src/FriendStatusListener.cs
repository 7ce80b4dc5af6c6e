/*
 * Turns a friend-status update event into a FriendStatus and passes it to the callback given at
 * construction.
 */
using ExitGames.Client.Photon;
using System;
sealed class FriendStatusListener : CallbackBase<FriendStatus>
{
    public FriendStatusListener(Action<FriendStatus> callback) : base(callback) { }

    override public FriendEventCode EventCode()
    {
        return FriendEventCode.FriendStatusUpdate;
    }

    protected override void HandleEvent(EventData eventData)
    {
        // Keys 1, 2 and 3 must hold a string, a bool and an int, or the casts throw.
        string userName = (string)eventData.Parameters[1];
        bool isOnline = (bool)eventData.Parameters[2];
        PresenceState status = (PresenceState)(int)eventData.Parameters[3];
        InvokeCallback(new FriendStatus(userName, isOnline, status));
    }
}
