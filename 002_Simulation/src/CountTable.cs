using System.Collections.Generic;

/// <summary>
/// Per-id counts plus a total. Nothing here keeps the total equal to the sum.
/// </summary>
internal sealed class CountTable
{
  public Dictionary<uint, uint> countsById;
  public uint total;
}
