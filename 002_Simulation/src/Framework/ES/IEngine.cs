using System;

namespace Framework.ES
{
    /// <summary>Receives the components whose types it accepts, as SystemRoot adds and removes them.</summary>
    public interface IEngine
    {
        Type[] AcceptedComponents();
        void Add(IComponent component);
        void Remove(IComponent component);
    }
}
