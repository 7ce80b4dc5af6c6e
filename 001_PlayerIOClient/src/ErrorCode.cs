namespace PlayerIOClient
{
	/// <summary>
	/// The kind of a PlayerIOError; a server reply carries the number, which is cast to this enum.
	/// </summary>
	public enum ErrorCode
	{
		GeneralError = 0,
		InternalError = 1,
		AccessDenied = 2,
		ArgumentOutOfRange = 3,
		NetworkIssue = 4,
		LoggedOut = 5,
		BigDBError = 6,
		BigDBCreateError = 7,
		CircularReference = 8,
		NotificationsNotLoaded = 9,
		YahooNotAvailable = 10,
		YahooNotLoaded = 11
	}
}
