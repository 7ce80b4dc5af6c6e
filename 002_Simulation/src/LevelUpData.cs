/*
 * Pairs the points needed to reach the next level with a cpuPower value for one level.
 */
using UnityEngine;

public sealed class LevelUpData
{
	public uint pointsRequiredToGetNextLevel;
	public uint cpuPower;

	public LevelUpData() { }

	public LevelUpData(uint _pointsRequired, uint _cpuPower)
	{
		this.pointsRequiredToGetNextLevel = _pointsRequired;
		this.cpuPower = _cpuPower;
	}
}
