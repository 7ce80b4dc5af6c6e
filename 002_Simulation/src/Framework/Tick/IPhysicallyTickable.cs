namespace Framework.Tick
{
    /// <summary>Called once a physics step with the step's delta time.</summary>
    public interface IPhysicallyTickable
    {
        void PhysicsTick(float physicsDeltaTime);
    }
}
