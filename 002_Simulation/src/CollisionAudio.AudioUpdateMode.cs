public partial class CollisionAudio
{
	/// <summary>How UpdateRub treats a sound: a one-off impact or a continuing rub.</summary>
	private enum AudioUpdateMode
	{
		Impact,
		Continuous
	}
}
