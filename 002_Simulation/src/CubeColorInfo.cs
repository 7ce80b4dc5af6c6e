using System.Collections.Generic;

/// <summary>
/// One cube's node of the tech tree as the server lists it: its type, its cost, when it becomes
/// available (lik, in realtimeSinceStartup), its grid cell (lim is set for a cube off the grid),
/// the robot tier it belongs to, its parent's cell and its children.
/// </summary>
public sealed class CubeColorInfo
{
    public CubeTypeID lig;
    public uint Cost;
    public float lik;
    public Int3 lij;
    public bool lim;
    public uint RobotTierId;
    public Int3? lin;
    public List<CubeColorInfo> lil = new List<CubeColorInfo>();
}
