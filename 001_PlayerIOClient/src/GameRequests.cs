namespace PlayerIOClient
{
	/// <summary>The client's invite-to-play requests, as its GameRequests property gives them.</summary>
	public abstract class GameRequests
	{
	}
}
