namespace NetworkEvents
{
    /// <summary>
    /// The events sent between the battle's clients and server; the number travels in the packet,
    /// so both ends cast it back to this enum.
    /// </summary>
    public enum NetworkEvent
    {
        ClientUnregistered,
        ConfirmedKill,
        CurrentGameTime,
        DefendTheBaseBonusRequest,
        DestroyCube,
        DestroyHealCubesPointsAwarded,
        EndGame,
        EnemySpotted,
        FireMiss,
        FireWeapon,
        FireWeaponEffect,
        FreeSpawnPoint,
        GameLost,
        GameWon,
        GetClientPings,
        HeallingAssistBonusRequest,
        KillBonusRequest,
        NanoBeamFire,
        NanoBeamFireState,
        NanoBeamHits,
        OnClientExitWorld,
        OnConnectedToRoom,
        OnConnectingToRoom,
        OnConnectingToServer,
        OnConnectionLost,
        OnDisconnectedFromRoom,
        OnDisconnectedFromServer,
        OnDisconnectingFromRoom,
        OnDisconnectingFromServer,
        OnFailedToConnectToServer,
        OnPlayerConnectedToServer,
        OnPlayerDisconnectedFromServer,
        OnServerReceivedInputChange,
        OnServerStarted,
        OnServerStopped,
        PlayerThreateningBase,
        RailGunState,
        RegisterExistingMachine,
        RegisterNewMachine,
        RemoteEnemySpotted,
        RequestFirstRadarDetection,
        RequestSpawnPoint,
        SetClientPing,
        TeamBaseCaptureReset,
        TeamBaseCaptureStart,
        TeamBaseCaptureStop,
        TeamBaseFinalSectionComplete,
        TeamBaseInitialise,
        TeamBaseSectionComplete,
        TeamBaseState,
        TimeToGameStart,
        WarnPlayer
    }

    /// <summary>
    /// Events raised on this machine only.
    /// </summary>
    public enum NetworkLocalEvent
    {
        OnMachineSpawned
    }
}
