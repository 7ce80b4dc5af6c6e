/*
 * Singleton front for MainThreadBehaviour. Init finds or creates the GameObject named
 * MainThreadCaller and reuses or adds its MainThreadBehaviour, and PushAction queues an action
 * there. Instance stays null until Init runs.
 */
using System;
using UnityEngine;

public sealed class MainThreadCaller
{
	MainThreadBehaviour mainThreadBehaviour; //Set in Init

	static MainThreadCaller instance;

	public static MainThreadCaller Instance { get { return instance; } }
    public static void Init()
	{
		instance = new MainThreadCaller();
	    GameObject helperObj = GameObject.Find( "MainThreadCaller" );
		
		if ( helperObj == null )
			helperObj = new GameObject( "MainThreadCaller" );
		
		if ( (instance.mainThreadBehaviour = helperObj.GetComponent<MainThreadBehaviour>()) == null )
			instance.mainThreadBehaviour = helperObj.AddComponent<MainThreadBehaviour>();
	}
	public void PushAction(Action action)
	{
        mainThreadBehaviour.Enqueue(action);
    }
}
