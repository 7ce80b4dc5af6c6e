namespace PlayerIOClient
{
	/// <summary>The client's achievements, as its Achievements property gives them.</summary>
	public abstract class Achievements
	{
	}
}
