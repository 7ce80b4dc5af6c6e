/*
 * Sends a fire-weapon network event carrying the stored moving point record through the injected
 * dispatcher. SetArgument must run before Execute.
 */
using Svelto.IoC;

internal sealed class FireWeaponCommand : CommandBase, ICommand
{
    [Inject]
    public EventDispatcher2 WeaponService { private get; set; }

    [Inject]
    public GameStateService Connection { private get; set; }

    public ICommand SetArgument<T>(T data)
    {
        // Any argument that is not a MovingPointRecord is stored as null.
        _pointRecord = data as MovingPointRecord;
        return this;
    }

    public void Execute()
    {
        WeaponService.__n6f3c8c810ebc387d7486019a(NetworkEvents.NetworkEvent.FireWeapon, _pointRecord);
    }

    private MovingPointRecord _pointRecord;
}
