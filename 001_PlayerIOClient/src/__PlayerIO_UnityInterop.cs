/*
 * Lazily created singleton component that gives the library a persistent GameObject for
 * coroutines, parenting and page callbacks. Its Path is the target of the web page's SendMessage
 * calls.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using PlayerIOClient.Internal;

public class __PlayerIO_UnityInterop : MonoBehaviour
{
	private static __PlayerIO_UnityInterop instance;
	public static __PlayerIO_UnityInterop Get()
	{
		// Unity's == also treats a destroyed object as null, so a fresh object is created in that
		// case too.
		if (instance == null)
		{
			var newInstance = new GameObject("PlayerIO-" + Guid.NewGuid().ToString().Replace("-",""));
			// DontDestroyOnLoad keeps the object, and so every child parented under it, alive
			// across scene loads.
			DontDestroyOnLoad(newInstance);
			newInstance.AddComponent(typeof(__PlayerIO_UnityInterop));
			instance = newInstance.GetComponent<__PlayerIO_UnityInterop>();
			
			// The new object has no parent, so the path is just "/PlayerIO-<hex>".
			var gameObject = newInstance; instance.Path = "/" + gameObject.name;
			while (gameObject.transform.parent != null)
			{
				gameObject = gameObject.transform.parent.gameObject;
				instance.Path = "/" + gameObject.name + instance.Path;
			}
		}
		return instance;
	}
	
	public string Path { // READ ONLY
		get; private set;
	}
	
	/// <summary>
	/// Entry point for the page's SendMessage, forwarding the encoded result to unity3d.
	/// </summary>
	public void JavascriptPlayerIOCallback(string input)
	{
		unity3d.JavascriptPlayerIOCallback(input);
	}
}
