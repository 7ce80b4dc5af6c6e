using System;
using System.Collections.Generic;

internal sealed class RoundTimingData
{
    public List<RoundEntry> Entries;
    public int StartIndex;
    public int EndIndex;
    public int Capacity;
    /// <summary>
    /// The maximum values act as "no limit" and "never updated" until they are assigned.
    /// </summary>
    public TimeSpan MaxDuration = TimeSpan.MaxValue;
    public DateTime LastUpdate = DateTime.MaxValue;
}
