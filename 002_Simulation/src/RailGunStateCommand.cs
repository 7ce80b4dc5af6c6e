/// <summary>
/// Command that takes a RailGunStateData argument, or null for any other type. On Execute it sends
/// a copy of its azr, azs and azt values as a RailGunState network event, with edp as the other
/// argument.
/// </summary>
internal sealed class RailGunStateCommand : CommandBase, ICommand
{
	private RailGunStateData stateData;

	private EventDispatcher eventDispatcher;

	[Svelto.IoC.Inject]
	public EventDispatcher RailGunService
	{
		private get
		{
			return eventDispatcher;
		}
		set
		{
			eventDispatcher = value;
		}
	}

	public ICommand SetArgument<T>(T argument)
	{
		stateData = argument as RailGunStateData;
		return this;
	}

	public void Execute()
	{
		RailGunStateData data = new RailGunStateData(stateData.azr, stateData.azs, stateData.azt);
		RailGunService.__n34019db51ad5d0d1283a07b9(NetworkEvents.NetworkEvent.RailGunState, stateData.edp, data);
	}
}
