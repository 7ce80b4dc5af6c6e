/// <summary>
/// Pairs a team's current progress with its maximum, set together by the constructor.
/// </summary>
public struct TeamProgressStats
{
	public TeamProgressStats(float _currentProgress, float _maxProgress)
	{
		currentProgress = _currentProgress;
		maxProgress = _maxProgress;
	}

	public float currentProgress;
	public float maxProgress;
}
