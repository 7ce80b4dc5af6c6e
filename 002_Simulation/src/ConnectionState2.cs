/*
 * Rate-limits attempts with shared static state. Four attempts within four seconds start a penalty
 * that blocks attempts for 10 seconds times the number of penalties so far, so the first block
 * lasts 10 s and the second 20 s.
 */
using System.Collections.Generic;
using UnityEngine;

internal static class ConnectionState2
{
	private static List<float> _attemptTimes = new List<float>();
	private static int _penaltyCount = 0;
	private static float _penaltyStartTime = 0f;
	private static bool _penaltyStarted = false;

	public static bool TryAttempt()
	{
		if (IsPenaltyActive())
		{
			return false;
		}
		// The first attempt after a penalty expires drops the old timestamps, so they cannot
		// trigger another penalty at once.
		if (_penaltyStarted)
		{
			_attemptTimes.Clear();
			_penaltyStarted = false;
		}
		if (IsAttemptingTooOften())
		{
			StartPenalty();
			return false;
		}
		return true;
	}

	private static void StartPenalty()
	{
		_penaltyCount++;
		_penaltyStartTime = Time.realtimeSinceStartup;
		_penaltyStarted = true;
	}

	private static bool IsPenaltyActive()
	{
		// Before any penalty the count is 0, so the limit is 0 and this is false.
		return Time.realtimeSinceStartup - _penaltyStartTime < 10f * _penaltyCount;
	}

	private static bool IsAttemptingTooOften()
	{
		bool tooOften = false;
		_attemptTimes.Add(Time.realtimeSinceStartup);
		if (_attemptTimes.Count >= 4)
		{
			// Entries 0 and 3 are the oldest and newest of the last four; attempts at 0, 1, 2 and
			// 3.5 s span 3.5 s, which is within 4, so a penalty starts.
			if (_attemptTimes[3] - _attemptTimes[0] <= 4f)
			{
				tooOften = true;
			}
			_attemptTimes.RemoveAt(0);
		}
		return tooOften;
	}
}
