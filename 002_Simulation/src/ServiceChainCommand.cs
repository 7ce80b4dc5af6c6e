/*
 * SetArgument stores the argument as a PlayerStateSnapshot and returns the command itself; the as
 * cast leaves it null for any other type.
 */
using Svelto.IoC;

internal sealed class ServiceChainCommand : CommandBase, ICommand
{
	private PlayerStateSnapshot snapshot;

	[Inject]
	public EventDispatcher Dispatcher { private get; set; }

	[Inject]
	public ICommandFactory Factory { private get; set; }

	[Inject]
	public GameStateService WorldState { private get; set; }

	public ICommand SetArgument<T>(T request)
	{
		this.snapshot = request as PlayerStateSnapshot;
		return this;
	}

	public void Execute()
	{
	}
}
