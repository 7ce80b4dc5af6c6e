/*
 * A lazy singleton bound to the tagged network GameObject, whose network view it sets to
 * unreliable state synchronization. Instance re-runs Initialize after that object is destroyed,
 * since Unity's == null is true for destroyed objects.
 */
using UnityEngine;

sealed class NetworkRoot
{
    GameObject  gameObject;

    static NetworkRoot  sInstance;

    public T GetOrAddComponent<T>() where T : Component
    {
        // With no GameObject, this logs a warning and returns null.
        if (gameObject != null)
        {
            T component;

            component = gameObject.GetComponent<T>();

            if (component != null)
                return component;

            return gameObject.AddComponent<T>();
        }

        Print.LogWarning(ResourceStrings.DecodeString(-1506141335));
        return default(T);
    }

    public void SetObservedComponent(Component component)
    {
        if (gameObject != null)
        {
            gameObject.networkView.observed = component;
            return;
        }

        Print.LogWarning(ResourceStrings.DecodeString(-1506141335));
    }

    public static NetworkRoot Instance()
    {
        if (sInstance == null || sInstance.gameObject == null)
        {
            Initialize();
        }

        return sInstance;
    }

    static void Initialize()
    {
        sInstance = new NetworkRoot();

        var gameObject = GameObject.FindGameObjectWithTag(ResourceStrings.DecodeString(-1506141404));

        gameObject.networkView.stateSynchronization = NetworkStateSynchronization.Unreliable;

        sInstance.gameObject                        = gameObject;
    }
}
