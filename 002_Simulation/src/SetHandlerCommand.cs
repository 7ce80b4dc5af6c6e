/// <summary>
/// Command that forwards its CubeEventData argument to the handler's ReceiveInputChange. SetHandler
/// must be called before Execute, and an argument of any other type passes null.
/// </summary>
internal sealed class SetHandlerCommand : CommandBase, ICommand
{
	private CubeEventData eventData;

	private PlayerInputAggregator handler;

	private PlayerInputAggregator GetHandler()
	{
		return handler;
	}

	public void SetHandler(PlayerInputAggregator inputHandler)
	{
		handler = inputHandler;
	}

	public ICommand SetArgument<T>(T argument)
	{
		eventData = argument as CubeEventData;
		return this;
	}

	public void Execute()
	{
		GetHandler().ReceiveInputChange(eventData);
	}
}
