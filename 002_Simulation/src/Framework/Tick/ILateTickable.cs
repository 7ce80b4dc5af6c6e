namespace Framework.Tick
{
    /// <summary>Called once a frame after every ITickable has ticked.</summary>
    public interface ILateTickable
    {
        void LateTick(float deltaTime);
    }
}
