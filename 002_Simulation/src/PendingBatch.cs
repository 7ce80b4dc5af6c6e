internal sealed class PendingBatch
{
	public int sourceId;
	public int targetId;
	public Svelto.DataStructures.FasterList<Cube> entries;

	float _waitForConstructMovementTimer;

	/// <summary>
	/// Gives construct movement half a second to settle before the batch counts as expired.
	/// </summary>
	public PendingBatch(int userId, int networkId, Svelto.DataStructures.FasterList<Cube> _clickTree)
	{
		sourceId = userId;
		targetId = networkId;
		entries = _clickTree;
		_waitForConstructMovementTimer = 0.5f;
	}

	/// <summary>
	/// Each call uses up one frame's deltaTime, so call it once per frame.
	/// </summary>
	public bool IsExpired()
	{
		_waitForConstructMovementTimer -= UnityEngine.Time.deltaTime;

		return _waitForConstructMovementTimer < 0;
	}
}
