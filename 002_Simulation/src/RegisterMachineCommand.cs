/*
 * Forwards a machine registration request to the injected event bus as a RegisterNewMachine
 * network event, then logs.
 */
using Svelto.IoC;

//  new machine added to the arena
internal sealed class RegisterMachineCommand : CommandBase, ICommand
{
    IRegisterMachineRequest registerMachineRequest;
    EventDispatcher2        eventBus;

    [Inject]
    public EventDispatcher2 EventBus { private get { return this.eventBus; } set { this.eventBus = value; } }

    public ICommand SetArgument<T>(T machine)
    {
        // Casting through object accepts any T. A value that isn't an IRegisterMachineRequest
        // becomes null and is sent as null.
        this.registerMachineRequest = (object)machine as IRegisterMachineRequest;

        return this;
    }

    public void Execute()
    {
        this.EventBus.Send(NetworkEvents.NetworkEvent.RegisterNewMachine, registerMachineRequest);
        
        Print.Log(ResourceStrings.DecodeString(-1506120642));
    }
}
