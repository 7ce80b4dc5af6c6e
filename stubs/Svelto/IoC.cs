// Stand-in for Svelto.IoC: a small container written from its callers in 002_Simulation.
// Bind<T>() maps a contract to an implementation; Build<T>() hands out one instance per
// implementation type, created on first use, with its [Inject] properties filled from the container.
using System;
using System.Collections.Generic;
using System.Reflection;
using Svelto.Context;

namespace Svelto.IoC
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class InjectAttribute : Attribute { }

    /// <summary>Called once the container has filled every [Inject] member of the object.</summary>
    public interface IInitialize
    {
        void OnDependenciesInjected();
    }

    public interface IBinder<TContract>
    {
        void AsSingle();
        void AsSingle<TImpl>() where TImpl : TContract;
        void AsSingle<TImpl>(TImpl instance) where TImpl : TContract;
    }

    public interface IContainer
    {
        IBinder<TContract> Bind<TContract>();
        TContract Build<TContract>();
        TContract Build<TContract>(object[] arguments);
        TContract BuildWithArguments<TContract>(object[] arguments);
        TObject Inject<TObject>(TObject instance);
    }

    public class ContextContainer : IContainer
    {
        readonly Dictionary<Type, Type> implementations = new Dictionary<Type, Type>();
        readonly Dictionary<Type, object> singles = new Dictionary<Type, object>();
        readonly List<object> built = new List<object>();

        sealed class Binder<TContract> : IBinder<TContract>
        {
            readonly ContextContainer container;

            public Binder(ContextContainer container) => this.container = container;

            public void AsSingle() => container.implementations[typeof(TContract)] = typeof(TContract);

            public void AsSingle<TImpl>() where TImpl : TContract =>
                container.implementations[typeof(TContract)] = typeof(TImpl);

            public void AsSingle<TImpl>(TImpl instance) where TImpl : TContract
            {
                Type type = instance.GetType();
                container.implementations[typeof(TContract)] = type;
                container.singles[type] = instance;
                container.Inject(instance);
            }
        }

        public IBinder<TContract> Bind<TContract>() => new Binder<TContract>(this);

        public TContract Build<TContract>() => (TContract)Get(typeof(TContract));

        public TContract Build<TContract>(object[] arguments) => BuildWithArguments<TContract>(arguments);

        public TContract BuildWithArguments<TContract>(object[] arguments) =>
            Inject((TContract)Activator.CreateInstance(typeof(TContract), arguments));

        public TObject Inject<TObject>(TObject instance)
        {
            if (instance == null)
                return instance;
            for (Type type = instance.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (PropertyInfo property in type.GetProperties(flags))
                    if (property.IsDefined(typeof(InjectAttribute), true))
                        property.SetValue(instance, Get(property.PropertyType));
                foreach (FieldInfo field in type.GetFields(flags))
                    if (field.IsDefined(typeof(InjectAttribute), true))
                        field.SetValue(instance, Get(field.FieldType));
            }
            if (instance is IInitialize initialize)
                initialize.OnDependenciesInjected();
            return instance;
        }

        /// <summary>Calls every single the container created that waits for the framework, in the order they were built.</summary>
        public void NotifyFrameworkInitialized()
        {
            foreach (object instance in built.ToArray())
                if (instance is IWaitForFrameworkInitialization waiting)
                    waiting.OnFrameworkInitialized();
        }

        public void NotifyFrameworkDeinitialized()
        {
            foreach (object instance in built.ToArray())
                if (instance is IWaitForFrameworkDestruction waiting)
                    waiting.OnFrameworkDestroyed();
        }

        object Get(Type contract)
        {
            if (!implementations.TryGetValue(contract, out Type type))
                throw new InvalidOperationException("Svelto.IoC: nothing is bound to " + contract.FullName);
            if (singles.TryGetValue(type, out object instance))
                return instance;
            instance = Activator.CreateInstance(type, true);
            // Registered before injection, so two objects that inject each other both resolve.
            singles[type] = instance;
            built.Add(instance);
            return Inject(instance);
        }
    }
}
