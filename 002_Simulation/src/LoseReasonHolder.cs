/// <summary>
/// Holds one LoseType in a reference object whose public field can be reassigned after
/// construction.
/// </summary>
internal sealed class LoseReasonHolder
{
	public LoseType LoseReason;

	public LoseReasonHolder(LoseType loseReason)
	{
		LoseReason = loseReason;
	}
}
