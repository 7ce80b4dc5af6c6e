/*
 * Declares the contracts the client uses for the cube catalogue and inventory, cube placement and
 * selection, network event sending and handling, command creation and dispatch, and input hooks,
 * plus the request and failure codes. Only signatures and enum values are declared here. The typed
 * enumerator interfaces extend the untyped ones, and the input hooks all share IComponent and
 * IInputComponent.
 */
using System;
using System.Collections.Generic;
using Framework.ES;
using Svelto.ServiceLayer;
using UnityEngine;

/// <summary>
/// LoadCubeList returns an IServiceRequest rather than data. The other members look up
/// CubeColorInfo for all cubes, for one category, or for a single CubeTypeID.
/// </summary>
internal interface CubeTypeProvider {
    IServiceRequest LoadCubeList();
    List<CubeColorInfo> GetAllCubes();
    List<CubeColorInfo> GetCubesByCategory(CubeCategory category);
    CubeColorInfo GetCube(CubeTypeID cubeId);
    CubeColorInfo FindCube(CubeTypeID cubeId);
}

/// <summary>
/// The delay is unsigned, so it cannot be negative, and completed handlers receive a uint.
/// </summary>
internal interface ICubeRegistry {
    void ScheduleAfter(uint delay);
    void AddCompletedHandler(Action<uint> handler);
    void CancelScheduled();
}

internal interface IPausable {
    void Pause();
    void Resume();
}

/// <summary>
/// Owned and damaged counts are unsigned throughout. ReportDestroyedCubes and ClearAll take an
/// Action onDone instead of returning a result.
/// </summary>
internal interface CubeDepotStorage {
    void AddCountChangedListener(Action<CubeTypeID, uint> listener);
    void RemoveCountChangedListener(Action<CubeTypeID, uint> listener);
    uint GetOwnedCount(CubeTypeID cubeId);
    uint GetDamagedCount(CubeTypeID cubeId);
    void ReportDestroyedCubes(IEnumerable<Cube> cubes, Action onDone);
    void ForEachCube(Action action);
    void AddCubes(CubeTypeID cubeId, uint count);
    void RemoveCubes(CubeTypeID cubeId, uint count);
    void MarkDamaged(CubeTypeID cubeId);
    void SetDamagedCount(CubeTypeID cubeId, uint count);
    void RepairCube(CubeTypeID cubeId);
    bool IsUnlocked(CubeTypeID cubeId);
    void ClearAll(Action onDone);
}

/// <summary>
/// The new ReadObject hides IEnumeratorPlain.ReadObject, so an implementation supplies both a T0
/// version and an object version. It also inherits Initialize through IDisposableResource.
/// </summary>
internal interface IEnumeratorOf<T0> : IEnumeratorPlain, IDisposableResource {
    new T0 ReadObject();
}

/// <summary>
/// ZoomSurroundToggler implements this and does all its setup here, relying on its injected
/// EventBus already being set.
/// </summary>
internal interface InjectableBehaviour : Svelto.IoC.IInitialize {
    void OnDependenciesInjected();
}

/// <summary>
/// SetArgument returns an ICommand, so calls can be strung together.
/// </summary>
internal interface CommandBase : ICommand {
    ICommand SetArgument<T>(T value);
}

/// <summary>
/// Values are implicit from 0, so LENGTH_IS_THE_LAST_ONE is 8, the number of reasons before it. New
/// reasons must go above it to keep that count correct.
/// </summary>
internal enum FailureReason {
    TIME_OUT,
    DATA_CORRUPTED,
    MESSAGE_NOT_CORRECTLY_SETUP,
    SERVER_DID_NOT_REPLY_CORRECTLY,
    IMPOSSIBLE_TO_JOIN_ROOM,
    SERVER_WAS_UNABLE_TO_REPLY,
    CLIENT_HAS_BEEN_DISCONNECTED,
    SUCCESS_FUNCTION_FAILED,
    LENGTH_IS_THE_LAST_ONE,
}

internal interface IActivatable {
    void SetActive(bool active);
}

/// <summary>
/// WithArguments returns an ICommand, so arguments can be supplied inline where the command is
/// built.
/// </summary>
internal interface ParamsSetter : ICommand {
    ICommand WithArguments(object[] arguments);
}

/// <summary>
/// This has the same shape as EventDispatcher but uses Handle names. Its payload methods pair a
/// typed header with raw bytes, and the ToView form adds a NetworkViewID.
/// </summary>
internal interface EventDispatcher2 {
    void HandleCommand(NetworkEvents.NetworkEvent networkEvent, ICommand command);
    void HandleCommandOf<T>(NetworkEvents.NetworkEvent networkEvent, ICommand command) where T : SerializableData;
    void HandleMessage(NetworkEvents.NetworkEvent networkEvent, SerializableData data);
    void HandleRequest(NetworkEvents.NetworkEvent networkEvent, NetworkViewEntity entity);
    void SendPayload<T>(NetworkEvents.NetworkEvent networkEvent, T header, byte[] payload);
    void SendPayloadToView<T>(NetworkEvents.NetworkEvent networkEvent, T header, byte[] payload, NetworkViewID viewId);
}

/// <summary>
/// Combines IServiceRequest with IAnswerOnComplete&lt;List&lt;uint&gt;&gt;, so its answer is a list
/// of unsigned values.
/// </summary>
internal interface RewardListRequest : IAnswerOnComplete<List<uint>>, IServiceRequest {
    void Execute();
}

internal interface IControlsInitializer {
    void Connect();
    void Disconnect();
    void Reconnect();
    void Dispose();
}

/// <summary>
/// This is the typed counterpart of IEnumerablePlain. The new GetUntypedProvider returns
/// IEnumeratorOf&lt;T0&gt; and hides the plain version that returns IEnumeratorPlain.
/// </summary>
internal interface IEnumerableOf<T0> : IEnumerablePlain {
    new IEnumeratorOf<T0> GetUntypedProvider();
}

/// <summary>
/// IEditingInput, IRefreshableInput, IKeyStateInput, IUpdatableInput and ComponentBase all extend
/// IComponent and IInputComponent, and each adds one hook.
/// </summary>
internal interface IEditingInput : IComponent, IInputComponent {
    void HandleEditingInput(InputEditingData data);
}

/// <summary>
/// Confirm and cancel are reported through added listeners rather than return values.
/// </summary>
internal interface IScreenComponent {
    void AddConfirmListener(Action listener);
    void AddCancelListener(Action listener);
    void Close();
    void SetView(IGalaxyCashATMView view);
    void ShowOffer(PlayerSessionInfo sessionInfo);
    void SetCurrency(RealMoneyCurrency currency);
}

/// <summary>
/// Most lookups come in Int3 and Byte3 overloads. SetCubeCoords takes three bytes, so each
/// coordinate is limited to 0 to 255. GetCubeSet and GetSelectedCubes return HashSets, so a cube
/// appears in each at most once.
/// </summary>
internal interface CubeEventHub {
    void AddCubeAddedListener(Action<Byte3, PlacedMachine> listener);
    void AddCubeRemovedListener(Action<Byte3, PlacedMachine> listener);
    void AddCubeChangedListener(Action<Byte3, PlacedMachine> listener);
    void AddCubeReplacedListener(Action<Byte3, PlacedMachine> listener);
    GameObject GetGameObject(Int3 position);
    GameObject GetGameObjectAt(Byte3 position);
    PlacedMachine GetCubeInfo(Int3 position);
    PlacedMachine GetCubeInfoAt(Byte3 position);
    void RegisterCube(Byte3 position, Cube cube, GameObject cubeObject);
    void UnregisterCube(Byte3 position, Cube cube, GameObject cubeObject);
    bool HasCube(Int3 position);
    bool HasCube(Byte3 position);
    bool IsCubeEmpty(Int3 position);
    bool IsCubeEmpty(Byte3 position);
    Int3 RaycastCubePosition(RaycastHit hit, int direction);
    void SetCubeCoords(byte x, byte y, byte z);
    Byte3 GetOrigin();
    ICollection<PlacedMachine> GetAllCubeInfos();
    HashSet<Cube> GetCubeSet();
    HashSet<Cube> GetSelectedCubes();
    void AddSelectedCube(Cube cube);
    void RemoveSelectedCube(Cube cube);
    int GetCubeCount();
    List<GameObject> GetGameObjectsAt(Byte3 position, bool includeNeighbours, bool includeSelf);
    MachineModel GetMachineModel();
    void HighlightCube(Int3 position);
    void SelectCube(Byte3 position);
}

/// <summary>
/// Implicit values: InviteSent is 0, InvitePending is 1 and Accepted is 2.
/// </summary>
internal enum PresenceState {
    InviteSent,
    InvitePending,
    Accepted,
}

/// <summary>
/// Untyped base of IEnumerableOf; its provider yields plain objects through
/// IEnumeratorPlain.ReadObject.
/// </summary>
internal interface IEnumerablePlain {
    IEnumeratorPlain GetUntypedProvider();
}

/// <summary>
/// Cube created, destroyed, selected and deselected events are exposed only through Add listener
/// methods. The placement checks take a RaycastHit together with a CubeTypeID.
/// </summary>
internal interface CubeDisconnector {
    void AddCubeCreatedListener(Action<Cube> listener);
    void AddCubeDestroyedListener(Action<Cube> listener);
    void AddCubeSelectedListener(Action<Cube> listener);
    void AddCubeDeselectedListener(Action<Cube> listener);
    bool CanPlaceCube(RaycastHit hit, CubeTypeID cubeId);
    bool CanRemoveCube(RaycastHit hit, CubeTypeID cubeId);
    GameObject CreateCubeObject(AnchorPoint anchor);
    GameObject PlaceCube(CubeTypeID cubeId, Vector3 position, Quaternion rotation);
    GameObject PlaceCubeAt(RaycastHit hit, ICubeHolder holder);
    void RemoveCube(Cube cube);
    void HighlightCube(Cube cube);
    void ClearSelection();
    void ResetPlacement();
    void DestroyAll();
    void LoadMachine(MachineModel model);
}

internal interface IRefreshableInput : IComponent, IInputComponent {
    void Refresh();
}

internal interface IKeyStateInput : IComponent, IInputComponent {
    /// <summary>
    /// Key states arrive as a map from KeyCode to bool.
    /// </summary>
    void UpdateKeyStates(Dictionary<KeyCode, bool> keyStates);
}

/// <summary>
/// Four 32-bit unsigned words make 128 bits in all; as a struct it is copied on assignment.
/// </summary>
internal struct Guid128 {
    public uint FirstWord;
    public uint SecondWord;
    public uint ThirdWord;
    public uint FourthWord;
}

internal interface ComponentBase : IComponent, IInputComponent {
    void SetEnabled(bool enabled);
}

/// <summary>
/// Values run implicitly from INITIAL_PIO_LOAD at 0 to LENGTH_IS_THE_LAST_ONE at 146, which equals
/// the number of kinds before it. Inserting a member anywhere but directly above
/// LENGTH_IS_THE_LAST_ONE shifts the number of every later member.
/// </summary>
internal enum RequestKind {
    INITIAL_PIO_LOAD,
    LOAD_CASHPOINTS,
    BUY_GC,
    LOAD_CATALOG,
    LOAD_CUBE_LIST,
    LOAD_TECHTREE,
    LOADING_BUNDLE,
    LOAD_PLAYERLEVELDATA,
    BUY_CUBES,
    DESTROYED_CUBES,
    FRIENDLY_FIRE_PENALTY,
    SERIOUS_BUYING_ERROR,
    LOAD_WALLET,
    SAVE_WALLET,
    LOAD_INVENTORY,
    SAVE_INVENTORY,
    DAILY_PLAY_BONUS,
    BRAVERY_BONUS,
    KILL_CHAIN_BONUS,
    RESET_KILL_CHAIN,
    RECORD_ENTER_GAME,
    SAVE_DAMAGED_CUBES,
    SET_CURRENT_ROBOT,
    SET_ROBOT_NAME,
    SAVE_MACHINE,
    LOAD_MACHINE,
    LOAD_GARAGE_DATA,
    SET_ROBOT_IN_GAME,
    LOAD_TECHPOINTS,
    SAVE_TECHPOINTS,
    ADD_TECHPOINTS,
    ADD_ENTER_BATTLE_TECHPOINTS,
    ADD_WIN_BATTLE_TECHPOINTS,
    ADD_BASE_CAPTURE_TECHPOINTS,
    AWARD_BASE_CAPTURE,
    UNLOCK_CUBES,
    LOAD_UNLOCKED_CUBES,
    LOAD_PLAYER_LEVEL,
    LOAD_CPUBONUS,
    REPORT_DAMAGED_CUBES,
    RETRIEVE_DAMAGED_CUBES,
    REPAIR_DAMAGED_CUBES,
    LOAD_TIER_DATA,
    LOAD_TOTAL_RP_EARNED,
    BUY_GARAGE_SLOT,
    REPORT_WIN,
    REPORT_LOSE,
    BUY_PREMIUM,
    LOAD_PREMIUM_PACK,
    LOAD_PREMIUM_DATA,
    LOAD_CHAT_SETTINGS,
    SAVE_CHAT_SETTINGS,
    RESET_DEMO_ACCOUNT,
    LOBBY_CONNECTION_FAILURE,
    LOBBY_INVALID_RESPONSE,
    LOBBY_CONNECTION_LOST,
    LOBBY_LOGON_GENERIC,
    LOBBY_TEMPORARILY_UNAVAILABLE,
    LOBBY_PLAYERIO_JOIN_ROOM,
    MULTIPLAYER_GAME_DISCONNECTION,
    MULTIPLAYER_IP_CONNECTION_FAILURE,
    MULTIPLAYER_PORT_CONNECTION_FAILURE,
    PLAYERIO_DISCONNECTION,
    GENERIC_FAIL,
    STARTUP_PHASE,
    REGISTRATION_FAIL,
    HIGH_DEMAND_REGISTRATION_FAIL,
    EXTRA_SERVICES_CONNECTION_FAILURE,
    EXTRA_SERVICES_JOIN_FAILURE,
    LOGIN_FAIL,
    LOGIN_FAIL_USERNAME,
    LOGIN_FAIL_PASSWORD,
    RETRIEVE_SERVER_TIME_FAILED,
    GET_ONLINE_PLAYER_COUNTS_FAILED,
    REFRESH_VAULT,
    LOGIN_STEP_TEXT_1,
    LOGIN_STEP_TEXT_2,
    LOGIN_STEP_TEXT_3,
    LOGIN_STEP_TEXT_4,
    HAX_SPEED,
    HAX_FIRERATE,
    HAX_FIREDAMAGE,
    HAX_FIRERANGE,
    HAX_FIREPOSITION,
    HAX_TELEPORT,
    HAX_EXCEPTION,
    HAX_INJECTION,
    HAX_AFK,
    SAVE_ERROR_GENERIC,
    SAVE_ERROR_INSUFFICIENT_CUBES,
    SAVE_ERROR_INSUFFICIENT_CPU,
    SAVE_ERROR_TOO_MANY_WEAPON_TYPES,
    SAVE_ERROR_INVALID_CUBE_POSITION,
    SAVE_ERROR_MULTIPLE_PILOT_SEAT,
    UNLOCK_CUBE_ERROR_NOT_PREMIUM,
    AWARD_FIRST_RADAR_DETECTION_BONUS,
    AWARD_DEFEND_THE_BASE_BONUS,
    LOAD_LAST_GAME_BONUS_REQUEST,
    AWARD_ASSIST_BONUS_REQUEST,
    AWARD_PROTECT_TEAM_MATE_REQUEST,
    SELL_ROBOT_REQUEST,
    DETACHED_CUBES_DETECTED,
    FINALISE_STEAM_TRANSACTION,
    STEAM_AUTHORIZATION_FAILED,
    LEADERBOARD_ADD_LAST_BATTLE_SCORE,
    LEADERBOARD_GET_PLAYER_RANGE_AND_INDEX,
    LEADERBOARD_GET_FRIEND_SCORES,
    LEADERBOARD_GET_RANGE_NAMES,
    ROBOTSHOP_LOADITEMLIST,
    ROBOTSHOP_LOADITEMDATA,
    ROBOTSHOP_PURCHASE,
    JOINING_ROBOCRAFT,
    VALIDATE_USER,
    ROBOTSHOP_BUYROBOTBUTTON_BUY,
    ROBOTSHOP_BUYROBOTBUTTON_ALREADYPURCHASED,
    LOAD_LOADBALANCING,
    OBOSOLETE_CUBES,
    PLACEMENT_GLITCH_DETECTED,
    GET_LAST_BOSS_BATTLE_TIME_REQUEST,
    HAX_ASSIST_BONUS_EXCEPTION,
    HAX_KILL_BONUS_EXCEPTION,
    ENTER_GAME_REQUEST,
    NOTIFY_CURRENT_HEALTH,
    HAX_EAC_VIOLATION,
    HAX_EAC_BANNED,
    HAX_HEALING_ASSIST_BONUS_EXCEPTION,
    AWARD_HEALING_ASSIST_BONUS_REQUEST,
    HAX_PROTECT_TEAM_MATE_BONUS_REQUEST,
    BOSS_BATTLE_TIER_REQUEST_FAILED,
    APPLY_SERIAL_KEY,
    APPLY_PROMO_CODE,
    HERO_BONUS_REQUEST,
    LOAD_SPECIAL_ITEM_LIST,
    MULTIPLE_GUN_TYPES,
    EXCESS_CPU_USED,
    INCOMPATIBLE_CUBES,
    BELOW_MIN_CPU,
    ENTERING_EAC,
    HAX_DEFEND_THE_BASE_BONUS_REQUEST,
    PLACE_CUBE_MAKES_MEGABOT,
    SWITCH_GARAGE_TO_MEGABOT,
    GET_AUTH_TOKEN,
    HAX_EAC_NOTCONNECTED,
    HAX_EAC_AUTHENTICATIONFAILED,
    HAX_DESTROY_HEAL_CUBES_BONUS_EXCEPTION,
    HAX_SCOUT_BONUS_EXCEPTION,
    LENGTH_IS_THE_LAST_ONE,
}

/// <summary>
/// Lifecycle events are delivered through parameterless listeners. Health, max health and speed are
/// floats, while kills and deaths are ints.
/// </summary>
internal interface FireTiming {
    void AddSpawnListener(Action listener);
    void AddDeathListener(Action listener);
    void AddRespawnListener(Action listener);
    void AddDamageListener(Action listener);
    void EquipWeapon(WeaponController weapon);
    void UnequipWeapon(WeaponController weapon);
    void SetLevel(int level);
    bool HasWeapon(WeaponController weapon);
    void ResetStats();
    void SetModel(GameObject model);
    float GetHealth();
    float GetMaxHealth();
    int GetKills();
    int GetDeaths();
    void SetHealth(float health);
    float GetSpeed();
    bool IsAlive();
    bool IsInvulnerable();
    bool IsInCombat();
}

/// <summary>
/// Add and Remove return a Cluster rather than void. Clone returns a Cluster, while CopyFrom takes
/// another Cluster and returns nothing.
/// </summary>
internal interface Cluster {
    float GetMass();
    double GetTotalLength();
    Bounds GetBounds();
    Cluster Clone();
    void CopyFrom(Cluster other);
    bool IsEmpty();
    bool IsValid();
    List<Edge> GetChildren();
    Cluster GetParent();
    Cluster GetRoot();
    void Flatten();
    void Normalize();
    Cluster Add(Cluster other);
    Cluster Remove(Cluster other);
    bool HasChanged();
    void SetDirty(bool dirty);
}

/// <summary>
/// Everything here is a query except SetHighlight and SetMode. SetMode's two flags are independent,
/// so placing and removing can both be set at once.
/// </summary>
internal interface CubeSelector {
    RaycastHit GetLastHit();
    bool IsHitValid();
    bool IsTargetLocked();
    bool IsCubeHovered();
    bool IsSelecting();
    bool IsDragging();
    Cube GetHoveredCube();
    Int3 GetHoveredPosition();
    bool IsPlacementAllowed();
    void SetHighlight(bool highlight);
    void SetMode(bool placing, bool removing);
}

/// <summary>
/// This is the sending side. BroadcastPayloadToView adds a NetworkViewID, and SendCommandOf, like
/// HandleCommandOf, limits T to SerializableData.
/// </summary>
internal interface EventDispatcher {
    void SendCommand(NetworkEvents.NetworkEvent networkEvent, ICommand command);
    void SendCommandOf<T>(NetworkEvents.NetworkEvent networkEvent, ICommand command) where T : SerializableData;
    void SendIntMessage(NetworkEvents.NetworkEvent networkEvent, int value, SerializableData data);
    void SendIntArrayMessage(NetworkEvents.NetworkEvent networkEvent, int[] values, SerializableData data);
    void SendMessage(NetworkEvents.NetworkEvent networkEvent, SerializableData data);
    void SendIntMessageReliable(NetworkEvents.NetworkEvent networkEvent, int value, SerializableData data);
    void BroadcastPayload<T>(NetworkEvents.NetworkEvent networkEvent, T header, byte[] payload);
    void BroadcastPayloadToView<T>(NetworkEvents.NetworkEvent networkEvent, T header, byte[] payload, NetworkViewID viewId);
}

/// <summary>
/// An untyped cursor: MoveNext, ReadObject and Reset follow the IEnumerator pattern, with
/// ReadObject returning object.
/// </summary>
internal interface IEnumeratorPlain {
    bool MoveNext();
    object ReadObject();
    void Reset();
}

internal interface IUpdatableInput : IComponent, IInputComponent {
    void UpdateInput();
}

/// <summary>
/// Create requires a parameterless constructor through the new() constraint. CreateFrom and
/// CreateWithArgs drop that constraint and take a factory or an argument array instead.
/// </summary>
internal interface DependencyContainer {
    TCommand Create<TCommand>() where TCommand : ICommand, new();
    TCommand CreateFrom<TCommand>(Func<ICommand> factory) where TCommand : ICommand;
    TCommand CreateWithArgs<TCommand>(object[] arguments) where TCommand : ICommand;
}

/// <summary>
/// Each method is generic in its event id type. NotifyPair adds one typed value and NotifyWithArgs
/// adds an object array.
/// </summary>
internal interface EventBase {
    void Dispatch<T>(T eventId, ICommand command);
    void Post<T>(T eventId, ICommand command);
    void Notify<T>(T eventId);
    void NotifyPair<T, U>(T eventId, U value);
    void NotifyWithArgs<T>(T eventId, object[] arguments);
}

/// <summary>
/// Its only member, Initialize, is inherited by IEnumeratorOf.
/// </summary>
internal interface IDisposableResource {
    void Initialize();
}
