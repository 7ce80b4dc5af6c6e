/*
 * Handles the friend-removed server event by reading the player id parameter as a string and
 * passing it to the callback given at construction.
 */
using ExitGames.Client.Photon;

internal sealed class FriendRemovedEvent : CallbackBase<string>
{
    public FriendRemovedEvent(System.Action<string> callback) : base(callback)
    {
    }

#pragma warning disable 1591

    public override FriendEventCode EventCode()
    {
        return FriendEventCode.FriendRemoved;
    }

    protected override void HandleEvent(EventData eventData)
    {
        var playerId = (string) eventData.Parameters[(byte) EventParameterCode.PlayerId];
        InvokeCallback(playerId);
    }

#pragma warning restore 1591
}
