/*
 * Tracks unscaled time through a lazily created singleton. The first read of time or deltaTime
 * creates a GameObject that survives scene loads, carrying this component seeded with
 * realtimeSinceStartup. Each Update then stores the new time and the delta since the previous
 * frame.
 */
using UnityEngine;

public class RealTime : MonoBehaviour
{
    private static RealTime instance;

    private float currentTime;

    private float currentDelta;
	public static float time
    {
        get
        {
            if (instance == null)
            {
                CreateInstance();
            }
            return instance.currentTime;
        }
    }
    public static float deltaTime
    {
        get
        {
            if (instance == null)
            {
                CreateInstance();
            }
            return instance.currentDelta;
        }
    }
	public RealTime()
	{
    }
    private static void CreateInstance()
    {
        var gameObject = new GameObject(ResourceStrings.DecodeString(-1506137358));
        DontDestroyOnLoad(gameObject);
        instance = gameObject.AddComponent<RealTime>();
        instance.currentTime = Time.realtimeSinceStartup;
    }

    private void Update()
	{
        // The delta is clamped to 0..1, so a 3-second stall reports a delta of 1 second.
        var num = Time.realtimeSinceStartup; this.currentDelta = Mathf.Clamp01(num - this.currentTime); this.currentTime = num; 
	}
}
