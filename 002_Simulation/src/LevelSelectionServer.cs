/*
 * Activates the first root in the scene's LevelSelectionServerBehaviour whose name equals the
 * given level; other roots keep their state.
 */
using System;
using UnityEngine;

public class LevelSelectionServer
{
	public LevelSelectionServer() { }

	public void SetLevelActive(string level)
	{
		LevelSelectionServerBehaviour instance = UnityEngine.Object.FindObjectOfType<LevelSelectionServerBehaviour>();
		
		for (int i = 0; i < instance.levelRoots.Length; ++i)
		{
			if (instance.levelRoots[i].name == level)
			{
				instance.levelRoots[i].SetActive(true);
				break;
			}
		}
	}
}
