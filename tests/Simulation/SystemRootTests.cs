using System;
using System.Collections.Generic;
using Framework.ES;
using Framework.Tick;
using Svelto.Context;
using UnityEngine;
using Xunit;

public class SystemRootTests
{
    interface IHealth : IComponent { }

    sealed class Health : IHealth, IWaitForFrameworkInitialization
    {
        public int initialized;
        public void OnFrameworkInitialized() => initialized++;
    }

    sealed class HealthEngine : IEngine, ITickable
    {
        public readonly List<IComponent> components = new List<IComponent>();
        public float ticked;
        public Type[] AcceptedComponents() => new[] { typeof(IHealth) };
        public void Add(IComponent component) => components.Add(component);
        public void Remove(IComponent component) => components.Remove(component);
        public void Tick(float deltaTime) => ticked += deltaTime;
    }

    sealed class Root : SystemRoot
    {
        public Root() : base(new PublicUnityAPI()) { }
        public void Engine(IEngine engine) => AddEngine(engine);
        public void Component(IComponent component) => AddComponent(component);
        public void Uncomponent(IComponent component) => RemoveComponent(component);
        public void Initialize() => OnFrameworkInitialized();
    }

    [Fact]
    public void RootRoutesComponentsByInterfaceAndTicksEnginesOnTheLoop()
    {
        var root = new Root();
        var engine = new HealthEngine();
        root.Engine(engine);
        var health = new Health();
        root.Component(health);
        Assert.Same(health, Assert.Single(engine.components));

        EngineLoop.Run(6);
        Assert.InRange(engine.ticked, 0.09f, 0.11f);

        root.Initialize();
        Assert.Equal(1, health.initialized);
        root.Uncomponent(health);
        Assert.Empty(engine.components);
    }
}
