/*
 * Runs queued actions on Unity's main thread. Enqueue adds to a ThreadSafeQueue, and each Update
 * takes everything queued so far and invokes it.
 */
using UnityEngine;
using System;

public class MainThreadBehaviour : MonoBehaviour
{
	ThreadSafeQueue<Action> actionQueue= new ThreadSafeQueue<Action>();
	public void Enqueue(Action action)
	{
        actionQueue.Enqueue(action);         
    }
    void Awake()
    {
    	actionQueue = new ThreadSafeQueue<Action>();
    }
    void Update()
    {
    	if( actionQueue.Count > 0 )
    	{
	        var list =actionQueue.DequeueAll();
	        foreach (var action in list)
	            action();
    	}
    }
}
