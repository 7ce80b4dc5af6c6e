/*
 * Command that stores the PlayerStateSnapshot passed to SetArgument (null for any other type) and,
 * on Execute, sends it to EventBus under NetworkEvent.FireWeaponEffect.
 */
using Svelto.DataStructures;
using Svelto.ECS;

internal sealed class FireWeaponCommand3 : CommandBase, ICommand
{
    private PlayerStateSnapshot node;

    [Svelto.IoC.Inject]
    public EventDispatcher2 EventBus { private get; set; }

    [Svelto.IoC.Inject]
    public GameStateService NetworkConfig { private get; set; }

    public ICommand SetArgument<T>(T o)
    {
        node = (object)o as PlayerStateSnapshot;
        return this;
    }

    public void Execute()
    {
        EventBus.__n6f3c8c810ebc387d7486019a(NetworkEvents.NetworkEvent.FireWeaponEffect, node);
    }
}
