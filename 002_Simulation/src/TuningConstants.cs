/// <summary>
/// The static constructor sets DefaultRange to 300 before any instance exists, so CurrentRange also
/// starts at 300. GetSlotRatio divides Tier by BaseCapacity: 4/75 ≈ 0.053.
/// </summary>
internal sealed class TuningConstants {
    internal float MaxRange = 300f;
    internal float CurrentRange = DefaultRange;
    internal int SlotCount = 15;
    internal float ReloadTime = 30f;
    internal int Tier = 4;
    internal float BaseCapacity = 75f;
    internal float MaxCapacity = 75f;
    internal float Threshold = 0.2f;

    static TuningConstants()
    {
        DefaultRange = 300f;
    }

    public TuningConstants()
    {
    }

    public static float DefaultRange;

    internal float GetSlotRatio()
    {
        return (float)this.Tier / this.BaseCapacity;
    }

    internal float GetTierRatio()
    {
        return (float)this.Tier / this.MaxCapacity;
    }
}
