/*
 * Command taking a ByteValueSerializer: Execute calls Unregister on the injected
 * MachineUpdaterRegistry with its byteValue, but only when GameStateService.HasMachine returns
 * false for that same value.
 */
using UnityEngine;
using Svelto.ServiceLayer;

internal sealed class ConditionalInsertCommand : CommandBase, ICommand
{
	ByteValueSerializer _data;

	public ConditionalInsertCommand()
	{
	}

	[Svelto.IoC.Inject]
	public EventDispatcher2 Storage
	{
		private get; set;
	}

	[Svelto.IoC.Inject]
	public GameStateService Checker 
	{
		private get; set;
	}

	[Svelto.IoC.Inject]
	public MachineUpdaterRegistry Inserter{get; set;}

	public ICommand SetArgument<T>( T msg )
	{
		_data = msg as ByteValueSerializer;

		return this;
	}

	public void Execute()
	{
		if (!Checker.HasMachine (_data.byteValue))
		{
			Inserter.Unregister (_data.byteValue);
		}
	}
}
