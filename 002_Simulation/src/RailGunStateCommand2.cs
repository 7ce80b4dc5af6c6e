/*
 * Sends the RailGunStateData given to SetArgument to the injected EventDispatcher2 as a
 * RailGunState network event. SetArgument must be called before Execute, and an argument of
 * another type leaves the data null.
 */
using Svelto.IoC;

internal sealed class RailGunStateCommand2
    : CommandBase
    , ICommand
{
    RailGunStateData stateData;
    EventDispatcher2 networkService;

    [Inject]
    public EventDispatcher2 NetworkService
    {
        private get
        {
            return networkService;
        }
        set
        {
            networkService = value;
        }
    }

    public ICommand SetArgument<T>(T value)
    {
        stateData = value as RailGunStateData;

        return this;
    }

    public void Execute()
    {
        NetworkService.__n6f3c8c810ebc387d7486019a(NetworkEvents.NetworkEvent.RailGunState, stateData);
    }
}
