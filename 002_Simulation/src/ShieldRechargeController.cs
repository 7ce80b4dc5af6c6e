/*
 * Models an electroplate cube's shield as a value that regains charge over time after a no-charge
 * delay, worked out from timestamps rather than ticked up each frame. _savedShields and
 * _lastShieldChargingTimeCheck record the shield at the last hit, and ShieldScan derives the value
 * for any later time from them. Setup waits for a status event naming the machine holding this
 * cube, then binds the tile, starts per-update refreshes and joins the recharge registry.
 * ApplyRechargeResult absorbs damage and restarts the delay, and Teardown undoes the hooks.
 */
using System;
using Fabric;

sealed class ShieldRechargeController
{
    int _playerId;
    
    /// <summary>
    /// Full shield value, taken from the tile's health at binding; recharge stops at it.
    /// </summary>
    float _startingShields;
    float _savedShields;
    float _lastShieldChargingTimeCheck;

    ElectroplateCube _electroplateCube;
    StatusBroadcaster _statusBroadcaster;
    RechargeRegistry _rechargeRegistry;
    GameStateService _gameState;
    
    Cube _cube;

    bool _recharging;

    public ShieldRechargeController(ElectroplateCube cube) { _electroplateCube = cube; }

    public Cube GetShieldState() { return _cube; }

    void SetCube(Cube cube) { _cube = cube; }

    public void Setup(StatusBroadcaster statusBroadcaster, GameStateService gameState, RechargeRegistry rechargeRegistry)
    {
        _statusBroadcaster = statusBroadcaster;
        _rechargeRegistry = rechargeRegistry;
        _gameState = gameState;
        
        _statusBroadcaster.AddStatusListener(new Action<int, string, MachineContext>(OnStatusChanged));
    }

    public void StopFeedback()
    {
        if (EventManager.Instance != null)
        {
            _electroplateCube.StopZeroShieldWarningLoop();
            _electroplateCube.StopRechargingSound();
        }
    }

    public void Teardown()
    {
        _electroplateCube.UnregisterOnUpdate(OnUpdateShields);
        
        // Unregisters with the player id saved at binding, before the references are nulled.
        _rechargeRegistry.Unregister(_playerId, this);
        _electroplateCube = null;
        
        SetCube(null);
        
        _statusBroadcaster.RemoveStatusListener(new Action<int, string, MachineContext>(OnStatusChanged));
        _statusBroadcaster = null;
        _rechargeRegistry = null;
        _gameState = null;
    }

    void OnUpdateShields()
    {
        float cur_shield = ShieldScan(MachineCatalog.GetElapsedSeconds());

        // Once the no-charge delay has passed, the recharge sound starts once per recharge; the
        // flag drops back to false once the shields are full, so the sound can be started again
        // for a later recharge.
        if ((MachineCatalog.GetElapsedSeconds() - _lastShieldChargingTimeCheck) > _electroplateCube.chargingDisabledTime)
        {
            if (cur_shield < _startingShields && !_recharging)
            {
                _electroplateCube.StartRechargingSound();
                _electroplateCube.StopZeroShieldWarningLoop();
                
                _recharging = true;
            }
            else if (cur_shield >= _startingShields)
                _recharging = false;
        }

        _electroplateCube.UpdateShields(cur_shield / _startingShields);

        // The tile's health mirrors the shield, truncated to an int.
        GetShieldState().currentHealth = (int)cur_shield;
    }

    void OnStatusChanged(int playerId, string status, MachineContext machineContext)
    {
        var cubeGridLocation = _electroplateCube.GetComponent<CubeGridLocation>();
        var possibleCube = machineContext.machineData.GetCubeAt(cubeGridLocation.gridLocation);
        
        // Only the cube at this grid location whose view is this object's game object binds; other
        // status events are ignored.
        if (possibleCube != null && possibleCube.GetView() == _electroplateCube.gameObject)
        {
            SetCube(possibleCube.GetTile());
            _playerId = playerId;
            
            _startingShields = GetShieldState().currentHealth;
            _savedShields = _startingShields;
            // Setting the last check one delay back lets recharge start at once.
            _lastShieldChargingTimeCheck = MachineCatalog.GetElapsedSeconds() - _electroplateCube.chargingDisabledTime;

            // Binding happens once, because the status listener removes itself.
            _statusBroadcaster.RemoveStatusListener(new Action<int, string, MachineContext>(OnStatusChanged));

            _electroplateCube.RegisterOnUpdate(OnUpdateShields);
            _recharging = false;
            
            _rechargeRegistry.Register(playerId, this);
        } 
    }

    public void ApplyRechargeResult(Cube cube, CubeDamageDistributor.DamageContext report)
    {
        // report.Ratio is taken as the hit time and is never allowed before the last check, so the
        // shield value cannot go back in time.
        float time_now = report.Ratio;

        if (time_now < _lastShieldChargingTimeCheck)
            time_now = _lastShieldChargingTimeCheck;

        float cur_shield = ShieldScan(time_now);

        // Absorbs at most the whole shield, rounded down. For example, a shield of 30.7 against 50
        // damage absorbs 30 and leaves 0.7 saved.
        report.Absorbed = Math.Min((int)cur_shield, report.Amount);
        cur_shield -= report.Absorbed;

        // Moving the check time to the hit restarts the no-charge delay from that hit.
        _lastShieldChargingTimeCheck = time_now;
        _savedShields = cur_shield;
        
        cur_shield = ShieldScan(MachineCatalog.GetElapsedSeconds());

        // Zero-shield sounds play when the tile was still alive and the shield is now empty; the
        // feedback variant is used when the local player is report.Modifier.
        if (cube.currentHealth > 0 && cur_shield <= 0)
        {
            if (_gameState.GetLocalPlayerId() == report.Modifier)
                _electroplateCube.PlayZeroShieldsSoundFeedback();
            else
                _electroplateCube.PlayZeroShieldsSound();

            _electroplateCube.PlayZeroShieldWarningLoop();
        }

        cube.currentHealth = (int)cur_shield;

        _electroplateCube.StopRechargingSound();
        _recharging = false;
    }

    float ShieldScan(float time)
    {
        // Recharge is linear at _startingShields per rechargeTime seconds, capped at full. For
        // example, with full 100, rechargeTime 10, delay 2 and 40 saved at time 5, the value at
        // time 10 is 40 + 3 × 10 = 70, and it reaches the cap of 100 by time 13.
        float depleted_time = time - (_lastShieldChargingTimeCheck + _electroplateCube.chargingDisabledTime);

        float current_shields = _savedShields;

        if (depleted_time > 0)
        {
            current_shields = Math.Min(_savedShields + depleted_time * _startingShields / _electroplateCube.rechargeTime,
                _startingShields);
        }
        
        return current_shields;
    }
}
