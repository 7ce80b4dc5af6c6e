/*
 * Rail gun with zero spread. Its average value is the mean of the first strength entries of
 * RequestProvider.gal().
 */
using UnityEngine;

internal sealed class RailGunWeapon : WeaponBase
{
    public RailGunWeapon(float damagePerHit, int maxRounds)
        : base(damagePerHit, 0f, maxRounds, WeaponCategory.RailGun)
    {

    }

    public override float GetAverageValue(int strength)
    {
        // With entries {2,4,6}, strength 2 gives 3, and strength 5 is clamped to 3 and gives 4.
        // Zero or negative strength gives 0.
        strength = Mathf.Min(RequestProvider.gal().Length, strength);
        float averageRange = 0;
        for (int i = 0; i < strength; ++i)
        {
            averageRange += RequestProvider.gal()[i];
        }

        if (strength > 0)
        {
            return averageRange / strength;
        }

        return 0;
    }
}
