namespace Framework.Tick
{
    /// <summary>Called once a frame with the frame's delta time.</summary>
    public interface ITickable
    {
        void Tick(float deltaTime);
    }
}
