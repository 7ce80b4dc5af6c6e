/*
 * Laser cannon weapon whose average value per level is read from the cooldown table, and a level
 * above the table's length reads the last entry.
 */
using UnityEngine;
using Utils;

internal sealed class LaserCannon2 : WeaponBase
{
	public LaserCannon2(float damage, int count) : base(damage, 0f, count, WeaponCategory.LaserCannon)
	{
	}

	public override float GetAverageValue(int level)
	{
		level = Mathf.Min(CubeTargetSelector.GetCooldownTable().Length, level);
		return CubeTargetSelector.GetCooldownTable()[level - 1];
	}
}
