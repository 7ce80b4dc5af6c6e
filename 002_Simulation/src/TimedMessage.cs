/// <summary>
/// Plain data holder pairing a text label with a duration value.
/// </summary>
sealed class TimedMessage
{
	public string label;
	public float duration;

	public TimedMessage(string t, float health)
	{
		label = t;
		duration = health;
	}
}
