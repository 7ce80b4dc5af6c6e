namespace Framework.Tick
{
    /// <summary>Holds the tickables of the three frame loops.</summary>
    public interface ITicker
    {
        void Add(ITickable tickable);
        void Remove(ITickable tickable);
        void AddPhysical(IPhysicallyTickable tickable);
        void RemovePhysical(IPhysicallyTickable tickable);
        void AddLate(ILateTickable tickable);
        void RemoveLate(ILateTickable tickable);
    }
}
