using System.Collections.Generic;

/// <summary>
/// One fusion bonus of a finished match, built from the cube type fused, the friends it was fused
/// with, how many cubes and the experience it brings; bdh() is that experience, which MatchResult
/// totals.
/// </summary>
internal sealed class BonusItem
{
    readonly uint xpBonus;

    public BonusItem(uint cubeId, List<string> friendIds, uint fusedCubeCount, uint xpBonus)
    {
        this.xpBonus = xpBonus;
    }

    public uint bdh()
    {
        return xpBonus;
    }
}
