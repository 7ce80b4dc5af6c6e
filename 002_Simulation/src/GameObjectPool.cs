/*
 * Keeps GameObjects for reuse in stacks keyed either by an int pool id, for empty objects, or by
 * object name, for prefab clones. Use pops a stack, skipping entries destroyed meanwhile, and
 * instantiates only when none is left. Recycle deactivates the object, or only moves it to another
 * layer, and pushes it back. The cache dictionary records objects currently sitting in a stack, so
 * a second Recycle of the same object is ignored until Use removes it from the cache again.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public sealed class GameObjectPool
{
    Dictionary<int, Stack<GameObject>> pools = new Dictionary<int, Stack<GameObject>>();
    Dictionary<string, Stack<GameObject>> pooledGameObjects = new Dictionary<string, Stack<GameObject>>();

    /* A list would perform better, but I'm using a dictionary to make sure that a same element doesn't be added twice */
    Dictionary<GameObject, bool> cache = new Dictionary<GameObject, bool>(); 

    public GameObjectPool()
    {
        pools.Clear();

        pooledGameObjects.Clear();
        
        cache.Clear();
    }

    public void Recycle(GameObject go, int pool)
    {
        Recycle(go, pool, false);
    }

    public void Recycle(GameObject go)
    {
        Recycle(go, -1, false);
    }

    public void Recycle(GameObject go, bool disableByLayer)
    {
        Recycle(go, -1, disableByLayer);
    }

    public void Recycle(GameObject go, int pool, bool disableByLayer)
    {
        DoRecycle(go, pool, disableByLayer);
    }

    private void DoRecycle(GameObject go, int pool, bool disableByLayer)
    {
        // Repeated recycling is ignored until Use hands the object out again.
        if (cache.ContainsKey(go)) return;

        cache.Add(go, true);

        // With disableByLayer the object stays active and only its layer changes.
        if (disableByLayer == false)
            go.SetActive(false); 
        else
            go.layer = 2; //Ignore raycasts

        // The target stack must already exist: the name stack comes from an earlier Use or
        // Preallocate of a same-named original, the id stack from Use or Preallocate with that id;
        // a missing key throws KeyNotFoundException.
        if (pool != -1)
            pools[pool].Push(go);
        else 
            pooledGameObjects[go.name].Push(go);
    }

    /// <summary>
    /// Pushes size fresh clones; the loop runs size times and does nothing for zero or negative
    /// sizes. Preallocated objects are neither entered in the cache nor deactivated here, so
    /// onFirstInit is where they can be prepared.
    /// </summary>
    public void Preallocate(GameObject original, int size)
    {
        for (int i = size - 1; i >= 0; i--)
            InstantiateNew(original, null);
    }

    public void Preallocate(GameObject original, int size, System.Action<GameObject> onFirstInit)
    {
        for (int i = size - 1; i >= 0; i--)
            InstantiateNew(original, onFirstInit);
    }

    public void Preallocate(string newName, int pool, int size, System.Action<GameObject> onFirstInit)
    {
        for (int i = size - 1; i >= 0; i--)
            InstantiateOrReturnNewEmptyGameObject(newName, pool, onFirstInit);
    }

    public GameObject Use(string newName, int pool)
    {
        return Use(newName, pool, null, null);
    }

    public GameObject Use(GameObject original)
    {
        return Use(original, null, null);
    }

    /// <summary>
    /// Both branches end the same way; the first only adds an empty stack for the name, so that
    /// call always instantiates a new clone.
    /// </summary>
    public GameObject Use(GameObject original, System.Action<Component> onComponent, System.Action<GameObject> onFirstInit)
    {
        Stack<GameObject> pool;

        if (pooledGameObjects.ContainsKey(original.name) == false)
        {
            var newPool = new Stack<GameObject>();

            pooledGameObjects[original.name] = newPool;

            pool = newPool;

            return DoGetObject(() => CreateNew(original), pool, onComponent, onFirstInit);
        }

        return DoGetObject(() => CreateNew(original), pooledGameObjects[original.name], onComponent, onFirstInit);
    }

    public GameObject Use(string newName, int pool, System.Action<Component> onComponent, System.Action<GameObject> onFirstInit)
    {
        if (pools.ContainsKey(pool) == false)
        {
            pools[pool] = new Stack<GameObject>();
        }   

        return DoGetObject(() => new GameObject(newName), pools[pool], onComponent, onFirstInit);
    }

    private GameObject InstantiateNew(GameObject original, System.Action<GameObject> onFirstInit)
    {
        Stack<GameObject> pool;
        if (pooledGameObjects.TryGetValue(original.name, out pool) == false)
        {
            pool = new Stack<GameObject>();
            pooledGameObjects[original.name] = pool;

            var go = DoGetObject(() => CreateNew(original), onFirstInit);
            pool.Push(go);
            return go;
        }

        var go2 = DoGetObject(() => CreateNew(original), onFirstInit);
        pool.Push(go2);
        return go2;
    }

    private GameObject InstantiateOrReturnNewEmptyGameObject(string newName, int pool, System.Action<GameObject> onFirstInit)
    {
        var pname = newName;
        if (pools.ContainsKey(pool) == false)
            pools[pool] = new Stack<GameObject>();

        var go = DoGetObject(() => new GameObject(pname), onFirstInit);
        pools[pool].Push(go);
        return go;
    }

    GameObject CreateNew(GameObject white)
    {
        GameObject instantiateNew = (GameObject)Object.Instantiate(white);
        // Unity names a clone with a "(Clone)" suffix; restoring the original name keeps Recycle
        // keyed on the same stack that Use pops.
        instantiateNew.name = white.name;

        return instantiateNew;
    }

    GameObject DoGetObject(System.Func<GameObject> intantiateIfNew,
                                  Stack<GameObject> go,
                                  System.Action<Component> onComponent,
                                  System.Action<GameObject> onFirstInit)
    {
        GameObject result = null;

        // Pops until a live object turns up; Unity's overloaded == makes destroyed objects compare
        // equal to null, so they are discarded. onComponent runs on every component of a reused
        // object only, while onFirstInit runs only on newly created ones.
        while (go.Count > 0)
        {
            result = go.Pop();

            if (result != null)
            {
                if (onComponent != null)
                {
                    var c = result.GetComponents<Component>();

                    for (int i = 0; i < c.Length; i++)
                        onComponent(c[i]);
                }

                break;
            }
        }

        if (result == null)
           result = DoGetObject(intantiateIfNew, onFirstInit);
        else
            cache.Remove(result);

        return result;
    }

    GameObject DoGetObject(System.Func<GameObject> intantiateIfNew,
                         System.Action<GameObject> onFirstInit)
    {
        var result = intantiateIfNew();
        
        if (onFirstInit != null)
            onFirstInit(result);
       
        return result;
     }
}
