using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Allows you to output debug messages on-screen so you can debug things in a browser or on iOS / Android.
/// </summary>

[AddComponentMenu("NGUI/Internal/Debug")]
public class NGUIDebug : MonoBehaviour
{
	static bool mRayDebug = false;
	static List<string> mEntries = new List<string>();
	static NGUIDebug mInstance = null;

	/// <summary>
	/// Whether raycast debugging will be turned on next play.
	/// </summary>

	static public bool debugRaycast
	{
		get
		{
			return mRayDebug;
		}
		set
		{
			if (Application.isPlaying)
			{
				mRayDebug = value;
				// Only turning debugging on creates the overlay; turning it off leaves it in
				// place.
				if (value) CreateInstance();
			}
		}
	}
    
    public static void CreateInstance()
	{
		if (mInstance == null)
		{
			GameObject go = new GameObject("_NGUI Debug");
			mInstance = go.AddComponent<NGUIDebug>();
            // Kept across level loads so queued entries stay on screen.
            DontDestroyOnLoad(go);
		}
	}
    
    static void log(string text)
	{
		if (Application.isPlaying)
		{
			// Removes one oldest entry before adding, so the list holds at most 21 lines.
			if (mEntries.Count > 20) mEntries.RemoveAt(0);
			mEntries.Add(text);
			// Entries are drawn by the instance's OnGUI, so one must exist.
			CreateInstance();
		}
		else Debug.Log(text);
	}
    
    /// <summary>
	/// Convenience debugging function that immediately shows the specified values without hiding them.
	/// </summary>

	static public void Log (params object[] objs)
	{
		// Objects are joined with ", "; ("a", 3) gives "a, 3". A null object throws.
		string text = "";
		for (int i = 0; i < objs.Length; ++i)
		{
			if (i == 0) text += objs[i].ToString();
			else text += ", " + objs[i].ToString();
		}
        
		log(text);
	}
    
    /// <summary>
	/// Draw the 4 lines of the bounds area. Meant to be used as debugging tool.
	/// </summary>

	static public void DrawBounds (Bounds b)
	{
		Vector3 center = b.center;
		Vector3 v0 = b.center - b.extents;
		Vector3 v1 = b.center + b.extents;
        
		// Only the X/Y rectangle at the center depth is drawn; Z extent is ignored.
		Debug.DrawLine(new Vector3(v0.x, v0.y, center.z), new Vector3(v1.x, v0.y, center.z), Color.red);
		Debug.DrawLine(new Vector3(v0.x, v0.y, center.z), new Vector3(v0.x, v1.y, center.z), Color.red);
		Debug.DrawLine(new Vector3(v1.x, v0.y, center.z), new Vector3(v1.x, v1.y, center.z), Color.red);
		Debug.DrawLine(new Vector3(v0.x, v1.y, center.z), new Vector3(v1.x, v1.y, center.z), Color.red);
	}
    
    void OnGUI ()
	{
		if (mEntries.Count == 0)
		{
			// The last-hit label shows only while no log entries are queued.
			if (mRayDebug && (UICamera.hoveredObject != null && Application.isPlaying))
			{
				GUILayout.Label("Last Hit: " + NGUITools.GetHierarchy(UICamera.hoveredObject).Replace("\"", ""));
			}
		}
		else for (int i = 0, imax = mEntries.Count; i < imax; ++i) GUILayout.Label(mEntries[i]);
	}
}
