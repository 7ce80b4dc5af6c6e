/*
 * Packages a missed shot into WeaponFireData and dispatches it as NetworkEvent.FireMiss. The
 * constructor captures the miss position, two flags, the weapon controller and an id. The injected
 * EventDispatcher sends the data when Execute runs.
 */
using NetworkEvents;
using Svelto.IoC;
using UnityEngine;

internal sealed class FireMissCommand : ICommand
{
    private Vector3 position;
    
    private bool firstFlag;

    private WeaponController weapon;

    private int weaponId;

    private bool secondFlag;

    private EventDispatcher2 eventDispatcher;

    private GameStateService gameState;

    public FireMissCommand(Vector3 missPosition, bool first, WeaponController weaponController, int id, bool second)
    {
        this.firstFlag = first;
        this.position = missPosition;
        this.weapon = weaponController;
        this.weaponId = id;
        this.secondFlag = second;
    }

    [Inject]
    public EventDispatcher2 EventDispatcher
    {
        private get
        {
            return this.eventDispatcher;
        }
        set
        {
            this.eventDispatcher = value;
        }
    }

    [Inject]
    public GameStateService GameState
    {
        private get
        {
            return this.gameState;
        }
        set
        {
            this.gameState = value;
        }
    }

    public void Execute()
    {
        // The timestamp and the weapon's initial local position are read at Execute time, not at
        // construction; the argument order here differs from the constructor's.
        WeaponFireData fireData = new WeaponFireData(this.weaponId, this.weapon.GetInitialLocalPosition(), this.position, this.firstFlag, this.secondFlag, MachineCatalog.GetElapsedSeconds());
        this.EventDispatcher.__n6f3c8c810ebc387d7486019a(NetworkEvent.FireMiss, fireData);
    }
}
