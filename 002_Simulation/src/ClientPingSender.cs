/*
 * Command that keeps the PingPacket given through SetArgument and, on Execute, passes it to the
 * injected EventDispatcher with the SetClientPing network event and the packet's lip value.
 */
using Svelto.IoC;

sealed class ClientPingSender : CommandBase, ICommand
{
    PingPacket _ping;

    [Inject]
    public EventDispatcher Pinger { private get; set; }

    public ICommand SetArgument<T>(T context)
    {
        _ping = context as PingPacket;
        return this;
    }

    public void Execute()
    {
        Pinger.__n479b4a949834a461bee81fd3(NetworkEvents.NetworkEvent.SetClientPing, _ping.lip, _ping);
    }
}
