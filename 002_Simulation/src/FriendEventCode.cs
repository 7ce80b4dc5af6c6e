/// <summary>
/// The Photon event codes of the friends feature; FriendPhotonRouter casts an event's code to it.
/// </summary>
public enum FriendEventCode
{
	FriendCount,
	FriendInviteAccepted,
	FriendInviteCancelled,
	FriendInviteDeclined,
	FriendInviteReceived,
	FriendRemoved,
	FriendStatusUpdate
}
