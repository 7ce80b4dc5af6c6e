/// <summary>
/// Why a friend-server operation failed: a reply's non-zero return code is cast to this enum, and
/// PLAYFAB marks an operation the client could not send.
/// </summary>
internal enum ErrorCode
{
    PLAYFAB = -1,
    NonUniqueName = 1,
    NameNotFound,
    SelfAdd,
    FriendsLimit,
    RecieveInvite,
    Idle,
    AcceptedInvite,
    Dead,
    Joining,
    Joined,
    You,
    NoJoin
}
