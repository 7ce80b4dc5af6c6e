/*
 * Routes engines and components to one another and to the frame loops. AddEngine registers an
 * engine with the ticker if it ticks and with the lifecycle lists if it implements them. It also
 * indexes the engine under each type returned by AcceptedComponents. AddComponent and
 * RemoveComponent look up a component's interfaces, nested types and concrete type in that index,
 * then hand it to every matching engine. So an engine must be added before the components it
 * should receive. OnFrameworkInitialized and OnFrameworkDestroyed call back whatever has been
 * collected by the time they run.
 */
using System;
using System.Collections.Generic;
using Framework.Tick;
using Svelto.Context;

namespace Framework.ES
{
    public abstract class SystemRoot
    {
        readonly ITicker _tickEngine;      

        /// <summary>
        /// Maps a component type to the engines that accept it; each list keeps insertion order, so
        /// engines receive a component in the order they were added.
        /// </summary>
        Dictionary<Type, List<IEngine>> _componentToEngines;

        /// <summary>
        /// Both lifecycle lists hold engines and components alike, in registration order, and
        /// nothing here clears them, so each entry is called again on every later OnFramework call.
        /// </summary>
        List<IWaitForFrameworkInitialization> _waitForFrameworkInit;
        List<IWaitForFrameworkDestruction> _waitForFrameworkDestruction;
        
        public SystemRoot(ITicker tickEngine)
        {
            _tickEngine = tickEngine;
            _componentToEngines = new Dictionary<Type, List<IEngine>>();
            _waitForFrameworkInit = new List<IWaitForFrameworkInitialization>();
            _waitForFrameworkDestruction = new List<IWaitForFrameworkDestruction>();
        }

        protected void AddEngine(IEngine engine)
        {
            if (engine is ITickable)
                _tickEngine.Add(engine as ITickable);

            if (engine is IWaitForFrameworkInitialization)
                    _waitForFrameworkInit.Add(engine as IWaitForFrameworkInitialization);

            if (engine is IWaitForFrameworkDestruction)
                _waitForFrameworkDestruction.Add(engine as IWaitForFrameworkDestruction);

            // An engine that returns the same type twice is added twice to that type's list and
            // then receives each such component twice.
            foreach (Type type in engine.AcceptedComponents())
            {
                if (!_componentToEngines.ContainsKey(type))
                {
                    List<IEngine> engines = new List<IEngine>();
                    engines.Add(engine);
                    
                    _componentToEngines.Add(type, engines);
                    continue;
                }
                    
                _componentToEngines[type].Add(engine);
            }
        }

        protected void RemoveEngine(IEngine engine)
        {
            if (engine is ITickable)
                _tickEngine.Remove(engine as ITickable);
        }

        protected void AddComponent(IComponent component)
        {
            if (component is IWaitForFrameworkInitialization)
                _waitForFrameworkInit.Add(component as IWaitForFrameworkInitialization);

            if (component is IWaitForFrameworkDestruction) 
                _waitForFrameworkDestruction.Add(component as IWaitForFrameworkDestruction);

            // Lookup keys are every interface the component implements, its nested types and its
            // own type. A class implementing IFoo reaches engines that accept IFoo or the class
            // itself; its base class is not a key, so engines accepting only a base class receive
            // nothing.
            Type componentType = component.GetType();
            List<Type> types = new List<Type>(componentType.GetInterfaces());
            types.AddRange(componentType.GetNestedTypes());
            types.Add(componentType);

            // A component reached through two keys, for example an interface and its own type both
            // accepted by one engine, gets Add called on that engine once per key.
            foreach (Type type in types)
                if (_componentToEngines.ContainsKey(type))
                    _componentToEngines[type].ForEach((engine) => engine.Add(component));
        }

        protected void RemoveComponent(IComponent component)
        {
            // Builds the same key set as AddComponent, so Remove goes to the same engines that
            // received Add, as long as the engine index has not changed in between.
            Type componentType = component.GetType();

            List<Type> types = new List<Type>(componentType.GetInterfaces());
            types.AddRange(componentType.GetNestedTypes());
            types.Add(componentType);

            foreach (Type type in types)
                if (_componentToEngines.ContainsKey(type))
                    _componentToEngines[type].ForEach((engine) => engine.Remove(component));
        }

        protected void AddTickable(ITickable tickable)
        {
            _tickEngine.Add(tickable);
        }

        protected void RemoveTickable(ITickable tickable)
        {
            _tickEngine.Remove(tickable);
        }

        protected void AddPhysicallyTickable(IPhysicallyTickable tickable)
        {
            _tickEngine.AddPhysical(tickable);
        }

        protected void RemovePhysicallyTickable(IPhysicallyTickable tickable)
        {
            _tickEngine.RemovePhysical(tickable);
        }

        protected void AddLateTickable(ILateTickable tickable)
        {
            _tickEngine.AddLate(tickable);
        }

        protected void RemoveLateTickable(ILateTickable tickable)
        {
            _tickEngine.RemoveLate(tickable);
        }

        /// <summary>
        /// Components registered after this call are not notified unless it is called again.
        /// </summary>
        protected void OnFrameworkInitialized()
        {
            foreach (var init in _waitForFrameworkInit)
                init.OnFrameworkInitialized();
        }

        protected void OnFrameworkDestroyed()
        {
            foreach (var init in _waitForFrameworkDestruction)
                init.OnFrameworkDestroyed();
        }
        
        protected ITicker tickEngine { get { return _tickEngine; } }
    }
}
