/*
 * Holds a sample type with a duration and values, and a command whose Execute does nothing.
 */
using System;

internal sealed class TimedSampleData
{
	public TimeSpan Duration;

	public uint[] Values;
}

internal sealed class NoOpCommand : CommandBase, ICommand
{
	private ITargetProvider target;

	public ICommand SetArgument<T>(T argument)
	{
		target = argument as ITargetProvider;
		return this;
	}

	public void Execute()
	{
	}
}
