/*
 * Wraps Unity's asynchronous level load as a task. Execute starts loading the named level, and
 * isDone and progress report on that operation; they read false and 0 until Execute has run.
 */
using System;
using Svelto.Tasks;
using UnityEngine;

public sealed class LoadLevelTask : IAbstractTask, ITask
{
	private AsyncOperation asyncOP;

	private string mLevelName;

	public LoadLevelTask(string name)
	{
		this.mLevelName = name;
	}

	public IAbstractTask OnComplete(Action<bool> action)
	{
		throw new Exception("ups");
	}

	public bool isDone
	{
		get
		{
			return this.asyncOP != null && this.asyncOP.isDone;
		}
	}

	public float progress
	{
		get
		{
			return (!(asyncOP == null)) ? this.asyncOP.progress : 0f;
		}
	} 

	public void Execute()
	{
		this.asyncOP = Application.LoadLevelAsync(this.mLevelName);
	}
}
