// Stand-in for Svelto.Context: the composition root contracts, the context MonoBehaviour that
// creates a root and forwards its lifecycle, and the factories that hand new MonoBehaviours to it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Svelto.Context
{
    public interface ICompositionRoot
    {
        void OnFrameworkInitialized();
        void OnFrameworkDestroyed();
    }

    /// <summary>The root that receives every MonoBehaviour the factories build.</summary>
    public interface IUnityContext
    {
        void OnMonobehaviourAdded(MonoBehaviour component);
        void OnMonobehaviourRemoved(MonoBehaviour component);
    }

    public interface IWaitForFrameworkInitialization
    {
        void OnFrameworkInitialized();
    }

    public interface IWaitForFrameworkDestruction
    {
        void OnFrameworkDestroyed();
    }

    public abstract class UnityContext : MonoBehaviour { }

    /// <summary>
    /// Creates the root in Awake, hands it the MonoBehaviours already under this object in Start,
    /// then tells it the framework is up; OnDestroy tells it the framework is going.
    /// </summary>
    public class UnityContext<T> : UnityContext where T : class, ICompositionRoot, new()
    {
        public T root { get; private set; }

        void Awake()
        {
            root = new T();
        }

        void Start()
        {
            if (root is IUnityContext context)
                foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true))
                    if (behaviour != this)
                        context.OnMonobehaviourAdded(behaviour);
            root.OnFrameworkInitialized();
        }

        void OnDestroy()
        {
            root?.OnFrameworkDestroyed();
        }
    }

    public class GameObjectFactory
    {
        readonly IUnityContext root;
        readonly Dictionary<string, KeyValuePair<GameObject, GameObject>> prefabs = new Dictionary<string, KeyValuePair<GameObject, GameObject>>();

        public GameObjectFactory(IUnityContext root) => this.root = root;

        /// <summary>Makes the prefab buildable by name; copies built by name go under parent.</summary>
        public void AddPrefab(GameObject prefab, string name, GameObject parent) =>
            prefabs[name] = new KeyValuePair<GameObject, GameObject>(prefab, parent);

        public GameObject Build(string name)
        {
            if (prefabs.TryGetValue(name, out KeyValuePair<GameObject, GameObject> entry))
            {
                GameObject copy = Build(entry.Key);
                if (entry.Value != null)
                    copy.transform.parent = entry.Value.transform;
                return copy;
            }
            GameObject loaded = Resources.Load(name) as GameObject;
            if (loaded == null)
                throw new ArgumentException("GameObjectFactory: no prefab named " + name);
            return Build(loaded);
        }

        /// <summary>Copies the prefab and hands each of its MonoBehaviours to the root.</summary>
        public GameObject Build(GameObject prefab)
        {
            GameObject copy = UnityEngine.Object.Instantiate(prefab) as GameObject;
            foreach (MonoBehaviour behaviour in copy.GetComponentsInChildren<MonoBehaviour>(true))
                root.OnMonobehaviourAdded(behaviour);
            return copy;
        }
    }

    public class MonoBehaviourFactory
    {
        readonly IUnityContext root;

        public MonoBehaviourFactory(IUnityContext root) => this.root = root;

        public T Build<T>(Func<T> constructor) where T : MonoBehaviour
        {
            T behaviour = constructor();
            root.OnMonobehaviourAdded(behaviour);
            return behaviour;
        }
    }
}
