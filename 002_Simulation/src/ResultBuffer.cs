/// <summary>
/// Plain holder of a RoundEntry list plus index, capacity and version counters.
/// </summary>
internal sealed class ResultBuffer
    {
        public System.Collections.Generic.List<RoundEntry> items;
        public int index;
        public int capacity;
        public int version;
    }
