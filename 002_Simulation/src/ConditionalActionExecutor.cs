/*
 * Command that, given a RobotBoughtLoadingActionData, starts the injected DefenseBonusTracker
 * collecting when that data reports successful completion and stops it otherwise.
 */
using UnityEngine;
using Svelto.ServiceLayer;

internal sealed class ConditionalActionExecutor : CommandBase, ICommand
{
	RobotBoughtLoadingActionData _data;
	DefenseBonusTracker _defenseBonusTracker;

	public ConditionalActionExecutor()
	{
	}

	[Svelto.IoC.Inject]
	internal DefenseBonusTracker ActionHandler
	{
		get{return _defenseBonusTracker;}
		
		private set{_defenseBonusTracker = value;}
	}

	public ICommand SetArgument<T>( T msg )
	{
		// Any other argument type leaves _data null, which Execute then dereferences.
		_data = msg as RobotBoughtLoadingActionData;
		
		return this;
	}

	public void Execute()
	{
		if(_data.DidCompleteSuccessfully())
			ActionHandler.BeginCollecting();
		else
			ActionHandler.StopCollecting();
	}
}
