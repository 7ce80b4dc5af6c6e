namespace Framework.ES
{
    /// <summary>The root that components are added to and removed from once built.</summary>
    public interface IEntitySystemContext
    {
        void AddComponent(IComponent component);
        void RemoveComponent(IComponent component);
    }
}
