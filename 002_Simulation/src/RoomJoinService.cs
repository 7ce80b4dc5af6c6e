/*
 * Finds PlayerIO rooms for the player's robot tier and decides when a held room should be left. On
 * injection it requests a map from tier to room index. tiersLoaded stays false until the answer
 * arrives, and every room listing waits in WaitForReady until then and until any pending tier
 * override settles. Room ids are read as '_'-separated parts whose middle part is that index.
 * Candidates are filtered by tier, privacy, museum and railcar flags in RoomData, then picked by
 * slot or railcar counts. CheckRoomFreshness disconnects when a room has vanished from the listing
 * or restarted after a given time.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using Svelto.Tasks.Enumerators;

using PlayerIOClient;

sealed class RoomJoinService : InjectableBehaviour
{
    /// <summary>
    /// Set true only by OnTiersLoaded and reset on failure. WaitForReadyRoutine and IsRoomStale
    /// both check it, so tierIndexFromTierIndex is read only after the map has loaded.
    /// </summary>
    bool tiersLoaded;

    /// <summary>
    /// Maps a tier to the index expected as the middle part of a room id.
    /// </summary>
    Dictionary<uint, uint> tierIndexFromTierIndex;

    IRobotTier _robotTier;

    IServiceRequestFactory _serviceRequestFactory;

    MultiplayerRoomClient _connectionState;

    PlayerProfile _tierSelector;

    RobotTierMonitor _clientState;

    PlatoonCoordinator _profile;

    /// <summary>
    /// While this is non-empty, RequestRoomForTier passes the text to onRoomId in place of a room
    /// id and lists no rooms.
    /// </summary>
    public static string PendingError = string.Empty;

    [Inject]
    internal IRobotTier RobotTier {private get { return _robotTier; }
        set { _robotTier = value; }
    }
    [Inject]
    internal IServiceRequestFactory RequestFactory {private get { return _serviceRequestFactory; }
        set { _serviceRequestFactory = value; }
    }
    [Inject]
    internal MultiplayerRoomClient ConnectionState {private get { return _connectionState; }
        set { _connectionState = value; }
    }
    [Inject]
    internal PlayerProfile TierSelector {private get { return _tierSelector; }
        set { _tierSelector = value; }
    }
    [Inject]
    internal RobotTierMonitor ClientState {private get { return _clientState; }
        set { _clientState = value; }
    }
    [Inject]
    internal PlatoonCoordinator Profile {private get { return _profile; }
        set { _profile = value; }
    }
    public void OnDependenciesInjected()
    {
        tiersLoaded = false;

        IProgressTask request = RequestFactory.Create<IProgressTask>();

        request.SetAnswer(new ServiceAnswer<IdMap>(OnTiersLoaded, OnFailedToLoadTiers));

        request.Execute();
    }

    public void RequestRoomForTier(Client client, string roomType, Action
        <string> onRoomId)
    {
        if (!string.IsNullOrEmpty(PendingError))
        {
            onRoomId(PendingError);

            return;
        }

        // With an override present, a refresh is requested, and WaitForReady below holds the
        // listing while that override is pending.
        if (TierSelector.HasTierOverride)
        {
            TierSelector.RefreshTierOverride();
        }

        WaitForReady (delegate
        {
            client.Multiplayer.ListRooms(roomType, null, 0, 0,

                delegate (RoomInfo[] rooms)
                {
                    // The tier is read when the listing answers, and an override tier replaces it
                    // inside SelectRoomForTier. A listing error and a missing match both yield an
                    // empty string.
                    string roomId = FindRoomId(rooms, RobotTier.currentTier);

                    onRoomId(roomId);
                },

                delegate (PlayerIOError error)
                {
                    onRoomId(string.Empty);
                });
        });
    }

    string FindRoomId(RoomInfo[] rooms, uint tier)
    {
        string roomId = string.Empty;

        RoomInfo room = SelectRoomForTier(rooms, tier);

        if (room != null)
        {
            roomId = room.Id;
        }

        return roomId;
    }

    public void FindRoomIdWithRetry(Client client, uint tier, string
        roomType, Action<string> onRoomId, Action<string> onFailed)
    {
        if (TierSelector.HasTierOverride)
        {
            TierSelector.RefreshTierOverride();
        }

        // Unlike RequestRoomForTier, this first waits for RobotTier to report its current tier
        // loaded, then for the tier map. A missing match reaches onRoomId as an empty string; only
        // listing errors go to onFailed, with the error message.
        WaitForTierLoaded (delegate
        {
            WaitForReady (delegate
            {
                client.Multiplayer.ListRooms(roomType, null, 0, 0,

                    delegate (RoomInfo[] rooms)
    {
        string roomId = FindRoomId(rooms, tier);

        onRoomId(roomId);
    },

                    delegate (PlayerIOError error)
    {
        onFailed(error.Message);
    }
            );
            });
        });
    }

    public void ListAvailableRooms(Client client, string roomType, Action
        <string> onRoomId, Action onFailed)
    {
        WaitForReady (delegate
        {
            client.Multiplayer.ListRooms(roomType, null, 0, 0,

            delegate (RoomInfo[] rooms)
    {
        RoomInfo room = SelectOpenRoom
            (rooms);

        if (room != null)
        {
            onRoomId(room.Id);
        }
        else
        {
            // onFailed fires on every empty attempt, and then RetryRoomJoin lists again. With
            // delay 0 its countdown ends on the first step unless Time.deltaTime is 0, so attempts
            // repeat until an open room appears or the listing fails.
            onFailed();

            TaskRunner.Instance.Run(RetryRoomJoin
                (0f, client, roomType, onRoomId, onFailed));
        }
    },

                delegate (PlayerIOError error)
    {
        ServerConnector.GetInstance().GetClient().ErrorLog.WriteError(
            ResourceStrings.DecodeString(-1506146463) + error.Message, error);

        onFailed();
    });
        });
    }

    /// <summary>
    /// Returns true when the room should be left: tier map not loaded, an empty id with an override,
    /// override invalid or for another tier, or, outside a platoon, an empty id or a room of another
    /// tier.
    /// </summary>
    public bool IsRoomStale(string roomId)
    {
        if (!tiersLoaded)
        {
            return true;
        }

        if (TierSelector.HasTierOverride)
        {
            // This is checked before platoon membership, so an override decides staleness even
            // inside a platoon, where any room would otherwise be kept.
            return string.IsNullOrEmpty(roomId) || !TierSelector.IsTierOverrideValid() ||

                !IsSameTierRoom(roomId, TierSelector.GetOverrideTier
                    ());
        }

        if (!Profile.IsJoined())
        {
            if (string.IsNullOrEmpty(roomId))
            {
                return true;
            }

            return !IsSameTierRoom(roomId, RobotTier.currentTier);
        }

        return false;
    }

    bool IsSameTierRoom(string roomId, uint tier)
    {
        return ParseRoomIndex(roomId) ==
            GetRoomIndexForTier(tier);
    }

    uint ParseRoomIndex(string roomId)
    {
        // Example: "r_4_b" splits into three parts and yields 4. An id without '_' throws
        // IndexOutOfRangeException and a non-numeric middle part throws FormatException; unlike
        // CheckRoomTier, the part count is not checked.
        string[] splitRoomId = roomId.Split('_');

        return uint.Parse(splitRoomId[1]);
    }

    uint GetRoomIndexForTier(uint tier)
    {
        // The dictionary indexer throws KeyNotFoundException for a tier that is missing from the
        // map.
        return tierIndexFromTierIndex[tier];
    }

    internal void CheckRoomFreshness(Client client, RoomConnection connection,
        System.DateTime since, string roomId, string roomType)
    {
        // A null client or connection ends the check silently; a listing error below is ignored as
        // well.
        if (client == null || connection == null)
        {
            return;
        }

        WaitForReady (delegate
        {
            client.Multiplayer.ListRooms
                (roomType, null, 0, 0,

                    delegate (RoomInfo[] rooms)
    {
        ValidateRoomTimestamp(connection, since, roomId,
            rooms);
    },

                    delegate (PlayerIOError error)
    {
    }
        );
        });
    }

    void ValidateRoomTimestamp(RoomConnection connection,
        System.DateTime since, string roomId, RoomInfo[] rooms)
    {
        bool railcarActive = false;

        bool foundRoom = false;

        // Only a matching id whose startTime is later than since stops the loop; a match with an
        // earlier time keeps scanning. A matching room without a startTime key throws
        // KeyNotFoundException.
        for (int i = 0; i < rooms.Length; i++)
        {
            RoomInfo roomInfo = rooms[i];

            if (roomId == roomInfo.Id)
            {
                foundRoom = true;

                System.DateTime startTime = ParseRoomTimestamp
                (roomInfo.RoomData["startTime"]);

                if (startTime > since)
                {
                    railcarActive = true;

                    break;
                }
            }
        }

        // The room is left when it restarted after since or no longer appears in the listing; the
        // log records whether it was found.
        if (railcarActive || !foundRoom)
        {
            ServerConnector.GetInstance().GetClient().ErrorLog.WriteError(
                "new railcar timestamp: " + foundRoom + ", roomId: " +

                roomId);

            Debug.LogError("new railcar timestamp: " + foundRoom + ", roomId: " +

                roomId);

            connection.Disconnect();
        }
    }

    public static System.DateTime ParseRoomTimestamp(string timestamp)
    {
        // Uses a fixed German culture, so text is read day before month with dot separators,
        // whatever the device locale is.
        return System.DateTime.Parse(timestamp,
            new CultureInfo("de-DE", false));
    }

    IEnumerable RetryRoomJoin(float delay, Client client, string
        roomType, Action<string> onRoomId, Action onFailed)
    {
        // Subtracts each frame's duration and yields one frame per pass until the delay goes
        // negative.
        while (
            (delay -= Time.deltaTime) >= 0.0f)
        {
            yield return null;
        }

        ListAvailableRooms(client, roomType, onRoomId,

            onFailed);
    }

    void WaitForReady(Action onReady)
    {
        TaskRunner.Instance.Run(WaitForReadyRoutine(onReady));
    }

    IEnumerator WaitForReadyRoutine(Action onReady)
    {
        // && binds tighter than ||, so this waits while the map is missing, or while an override
        // exists and is still pending.
        while (!tiersLoaded || TierSelector.HasTierOverride &&

            TierSelector.IsTierOverridePending())
        {
            yield return null;
        }

        onReady();
    }

    void WaitForTierLoaded(Action onTierLoaded)
    {
        TaskRunner.Instance.Run(WaitForTierLoadedRoutine(onTierLoaded));
    }

    IEnumerator WaitForTierLoadedRoutine(Action onTierLoaded)
    {
        while (!RobotTier.CurrentTierLoaded())
        {
            yield return null;
        }

        onTierLoaded();
    }

    void OnTiersLoaded(IdMap tierMap)
    {
        tierIndexFromTierIndex = tierMap.entries;

        tiersLoaded = true;
    }

    void OnFailedToLoadTiers(ServiceBehaviour behaviour)
    {
        // Nothing in this class requests the map again, so work queued through WaitForReady keeps
        // polling every frame.
        tiersLoaded = false;

        ErrorWindow.ShowStandardErrorWindow(behaviour);
    }

    RoomInfo SelectRoomForTier(RoomInfo[] rooms, uint tier)
    {
        List<RoomInfo> matchingRooms;

        // An override tier replaces the tier argument.
        if (TierSelector.HasTierOverride)
        {
            matchingRooms = FilterRoomsForTier(rooms,
                TierSelector.GetOverrideTier());
        }
        else
        {
            matchingRooms = FilterRoomsForTier(rooms, tier);
        }

        return PickRoom(matchingRooms);
    }

    RoomInfo SelectOpenRoom(RoomInfo[] rooms)
    {
        List<RoomInfo> roomList = FilterJoinableRooms(rooms);

        RoomInfo selectedRoom = PickOpenRoom(roomList);

        return selectedRoom;
    }

    bool ContainsRoom(RoomInfo[] rooms, string roomId)
    {
        for (int i = 0; i < rooms.Length; i++)
        {
            if (rooms[i].Id == roomId)
            {
                return true;
            }
        }

        return false;
    }

    List<RoomInfo> FilterRoomsForTier(RoomInfo[] allRooms, uint tier)
    {
        List<RoomInfo> rooms = new List<RoomInfo>();

        for (int i = 0; i < allRooms.Length; i++)
        {
            // CheckRoomTier calls back before it returns, so the lambda reads allRooms[i] for the
            // current i; a deferred callback would see the shared loop variable at a later value.
            CheckRoomTier(allRooms[i].Id, tier, (bool result) =>
            {
                if (result)
                {
                    // Privacy is checked only for rooms whose tier already matched.
                    if (IsPublicRoom(allRooms[i].RoomData))
                    {
                        rooms.Add(allRooms[i]);
                    }
                }
            });
        }

        return rooms;
    }

    List<RoomInfo> FilterJoinableRooms(RoomInfo[] rooms)
    {
        List<RoomInfo> joinableRooms = new List<RoomInfo>();

        for (int i = 0; i < rooms.Length; i++)
        {
            if (IsJoinableRoom(rooms[i].RoomData))
            {
                joinableRooms.Add(rooms[i]);
            }
        }

        return joinableRooms;
    }

    bool IsPublicRoom(Dictionary<string, string> roomData)
    {
        return !IsPrivateRoom(roomData);
    }

    bool IsJoinableRoom(Dictionary<string, string> roomData)
    {
        return !IsMuseumRoom(roomData) && AllowsOpenJoin(roomData);
    }

    bool AllowsOpenJoin(Dictionary<string, string> roomData)
    {
        bool expected = true;

        // Example: railcarOnly "true" with inRailcar "0" is joinable, but with inRailcar "2" it is
        // not; a room without railcarOnly is always joinable. bool.Parse accepts any casing of
        // true or false and throws on other text.
        bool railcarOnly = roomData.ContainsKey("railcarOnly") &&

            bool.Parse(roomData["railcarOnly"]) == expected;

        bool inRailcar = roomData.ContainsKey("inRailcar") &&

            int.Parse(roomData["inRailcar"]) == 0;

        return !railcarOnly || inRailcar;
    }

    void CheckRoomTier(string roomId, uint tier,
        Action<bool> onResult)
    {
        string[] splitRoomId = roomId.Split('_');

        // Only ids with exactly three '_' parts can match; the middle part is compared with the
        // tier's mapped index, so "r_4_b" matches a tier mapped to 4.
        if (splitRoomId.Length == 3)
        {
            uint roomInternalIndex = uint.Parse(splitRoomId[1]);

            uint adjustedRoomIndex = GetRoomIndexForTier(tier);

            onResult(roomInternalIndex == adjustedRoomIndex);
        }
        else
        {
            onResult(false);
        }
    }

    bool IsPrivateRoom(Dictionary<string, string> roomData)
    {
        // The compare is exact and case-sensitive, so "True" counts as public, unlike the
        // bool.Parse check in AllowsOpenJoin.
        return roomData.ContainsKey("private") &&

            roomData["private"] == "true";
    }

    static bool IsMuseumRoom(Dictionary<string, string> roomData)
    {
        return roomData.ContainsKey("isMuseum") &&

            roomData["isMuseum"] == "true";
    }

    static bool HasFreeSlots(Dictionary<string, string> roomData,
        int capacity)
    {
        if (!roomData.ContainsKey("slotsOpen"))
        {
            return false;
        }

        if (!roomData.ContainsKey("inRailcar"))
        {
            return false;
        }

        int slotsOpen = int.Parse(roomData["slotsOpen"]);

        int inRailcar = int.Parse(roomData["inRailcar"]);

        // Example: 3 open slots, 2 in railcar and capacity 6 give 5 < 6, so true. A missing key
        // returns false before any parsing.
        return slotsOpen + inRailcar < capacity;
    }

    RoomInfo PickRoom(List<RoomInfo> rooms)
    {
        return PickRoomWithFewestSlots(rooms);
    }

    RoomInfo PickRoomWithFewestSlots(List<RoomInfo> rooms)
    {
        int fewestRobotsInRoom = int.MaxValue;

        RoomInfo selectedRoom = null;

        for (int i = 0; i < rooms.Count; i++)
        {
            // A room without slotsOpen is returned at once, ahead of any counted room. Otherwise
            // the lowest count wins, the first one on ties because of strict <, and an empty list
            // returns null.
            if (!rooms[i].RoomData.ContainsKey("slotsOpen"))
            {
                return rooms[i];
            }

            int slotsOpen = int.Parse(rooms[i].RoomData
                ["slotsOpen"]);

            if (slotsOpen < fewestRobotsInRoom)
            {
                fewestRobotsInRoom = slotsOpen;

                selectedRoom = rooms[i];
            }
        }

        return selectedRoom;
    }

    RoomInfo PickOpenRoom(List<RoomInfo> rooms)
    {
        return PickRoomWithFewestInRailcar(rooms);
    }

    RoomInfo PickRoomWithFewestInRailcar(List<RoomInfo> rooms)
    {
        int fewestRobotsInRoom = int.MaxValue;

        RoomInfo selectedRoom = null;

        for (int i = 0; i < rooms.Count; i++)
        {
            // Rooms without inRailcar are skipped. The lowest count wins, the first one on ties,
            // and null is returned when no room qualifies.
            if (!rooms[i].RoomData.ContainsKey("inRailcar"))
            {
                continue;
            }

            int inRailcar = int.Parse(rooms[i].RoomData
                ["inRailcar"]);

            if (inRailcar < fewestRobotsInRoom)
            {
                fewestRobotsInRoom = inRailcar;

                selectedRoom = rooms[i];
            }
        }

        return selectedRoom;
    }

    RoomInfo FindRoomById(List<RoomInfo> rooms, string roomId)
    {
        for (int c = 0; c < rooms.Count; c++)
        {
            // Returns the first room with the id, or null.
            if (rooms[c].Id == roomId)
            {
                return rooms[c];
            }
        }

        return null;
    }

    RoomInfo PickRoomWithMostSlots(List<RoomInfo> rooms)
    {
        int mostRobotsInRoom = 0;

        RoomInfo selectedRoom = null;

        for (int i = 0; i < rooms.Count; i++)
        {
            if (!rooms[i].RoomData.ContainsKey("slotsOpen"))
            {
                continue;
            }

            int slotsOpen = int.Parse(rooms[i].RoomData
                ["slotsOpen"]);

            // The count starts at 0 and the compare is strict >, so rooms with zero or negative
            // slotsOpen are never chosen; if all rooms are like that, the result is null.
            if (slotsOpen > mostRobotsInRoom)
            {
                mostRobotsInRoom = slotsOpen;

                selectedRoom = rooms[i];
            }
        }

        return selectedRoom;
    }
}
