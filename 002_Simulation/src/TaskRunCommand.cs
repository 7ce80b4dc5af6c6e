/*
 * Command that gets a task from the injected ConfigFlags' dze(option) and runs it on
 * TaskRunner.Instance; the parameterless constructor passes false.
 */
using Svelto.IoC;

internal sealed class TaskRunCommand : ICommand
{
	public TaskRunCommand()
	{
		this.option = false;
	}

	public TaskRunCommand(bool option)
	{
		this.option = option;
	}

	[Inject]
	public ConfigFlags TaskFactory
	{
		private get
		{
			return this.taskFactory;
		}
		set
		{
			this.taskFactory = value;
		}
	}

	public void Execute()
	{
		TaskRunner.Instance.Run(this.TaskFactory.dze(this.option));
	}

	private bool option;

	private ConfigFlags taskFactory;
}
