/*
 * Runs a TaskRunCommand whenever ConnectivityNotifier reports a value that GameStateService's epn
 * accepts. The OnNotified handler is registered once dependencies are injected and removed when
 * the framework is destroyed, so notifications stop after teardown.
 */
using System;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;
using Object = System.Object;

internal
sealed class PendingFrameAction : InjectableBehaviour, IWaitForFrameworkDestruction
{
	public PendingFrameAction()
	{}

	[Inject]
	internal
	ConnectivityNotifier Scheduler
	{
		private get
		{
			return scheduler;
		}
		set
		{
			scheduler = value;
		}
	}

	[Inject]
	internal
	GameStateService Validator
	{
		private get
		{
			return validator;
		}
		set
		{
			validator = value;
		}
	}

	[Inject]
	internal
	DependencyContainer Resolver
	{
		private get
		{
			return resolver;
		}
		set
		{
			resolver = value;
		}
	}

	public void OnDependenciesInjected()
	{
		Scheduler.dhz(OnNotified);
	}

	public void OnFrameworkDestroyed()
	{
		Scheduler.dia(OnNotified);
	}

	private void OnNotified(Int32 value)
	{
		if (Validator.epn(value))
		{
			// The command is resolved from the container on each accepted notification and
			// executed immediately.
			TaskRunCommand command = Resolver.__n477f1acd9d8e95cafd85730e<TaskRunCommand>();
			command.Execute();
		}
	}

	private
	ConnectivityNotifier scheduler;
	private
	GameStateService validator;
	private
	DependencyContainer resolver;
}
