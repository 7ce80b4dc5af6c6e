/*
 * Sends a spawn point request for the local player, with the user ID from the server connector and
 * the ready flag of that player's machine context.
 */
using Svelto.IoC;

internal sealed class RequestSpawnPointCommand : ICommand
{
	[Inject]
	public EventDispatcher2 Dispatch { private get; set; }

	[Inject]
	public DependencyContainer Lookup { private get; set; }

	[Inject]
	public MachineContextLookup PrefabLookup { private get; set; }

	public void Execute()
	{
		string localPlayerUserId = ServerConnector.GetInstance().GetUserId();
		MachineContext machineContext = this.PrefabLookup.GetMachineContext(localPlayerUserId);
		RequestSpawnPointMessage data = new RequestSpawnPointMessage(localPlayerUserId, machineContext.isReady);
		this.Dispatch.MessageDispatch(NetworkEvents.NetworkEvent.RequestSpawnPoint, data);
	}
}
