/*
 * Keeps the local player's platoon in step with other players by exchanging room messages: invites
 * and replies, roster snapshots, tier updates, ready flags, leader hand-over and the shared room
 * id. Membership state lives in static fields, so every instance sees the same leader, members,
 * tiers and invites, while the ready set belongs to each instance. Messages arrive through
 * OnMessageReceived, which dispatches on the message type to handlers that rewrite that state.
 * RefreshLayout then pushes the state to the layout, and listeners hear about counts and tiers
 * through the registered callbacks. The leader, or a player not yet in a platoon, serializes
 * rosters with WriteRoster and sends them out, and members replace their state wholesale from each
 * roster. Nothing is wired to the room client until both SetPlayerList and SetLayout have been
 * called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using PlayerIOClient;
using Svelto.Context;
using Svelto.IoC;
using Fabric.Authoring;

internal sealed partial class PlatoonCoordinator : InjectableBehaviour, IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{
    /// <summary>
    /// Static, so shared by every instance; set true on the leader in OnInviteReply and on a member
    /// in OnJoinedPlatoon.
    /// </summary>
    private static bool isInPlatoon = false;
    /// <summary>
    /// Set when a first invite is sent outside any platoon or when taking over from a departed
    /// leader; cleared by LeaveRoom and ResetPlatoon.
    /// </summary>
    private static bool isLeader = false;
    /// <summary>
    /// Room-client id of the leader; on the leader it is its own id. Empty when there is no
    /// platoon. Incoming rosters are accepted only when their last entry equals it.
    /// </summary>
    private static string leaderId = string.Empty;
    private PlatoonLayout layout;
    private PlatoonBlocker blocker;
    private PlatoonPlayerList playerList;
    /// <summary>
    /// Other players in the platoon, never the local id, because roster readers skip it. On a
    /// member this set includes the leader, so the seat count members + 1 covers everyone.
    /// </summary>
    private static HashSet<string> members = new HashSet<string>();
    /// <summary>
    /// Tier per member id, kept alongside members; WriteRoster indexes it for every member, so each
    /// member needs an entry here.
    /// </summary>
    private static Dictionary<string, uint> memberTiers = new Dictionary<string, uint>();
    /// <summary>
    /// Outgoing invites not yet answered; they count toward GetPlatoonSize but not toward the seat
    /// count.
    /// </summary>
    private static HashSet<string> pendingInvites = new HashSet<string>();
    /// <summary>
    /// Invites received from other players, shown one at a time by ShowNextInvite.
    /// </summary>
    private static HashSet<string> incomingInvites = new HashSet<string>();
    /// <summary>
    /// Ids that have reported ready; unlike the other collections it belongs to the instance.
    /// </summary>
    private HashSet<string> readyPlayers;
    /// <summary>
    /// Seat count at the last RefreshLayout, which UpdateLastCount compares against to detect a
    /// change in size.
    /// </summary>
    private static int lastCount = 0;

    /// <summary>
    /// Empty delegates let the handlers invoke these callbacks without null checks. onSizeChanged
    /// gets none, which is why UpdateLastCount tests it for null.
    /// </summary>
    public PlatoonCoordinator()
    {
        this.readyPlayers = new HashSet<string>();
        this.onCountChanged = delegate { };
        this.onTiersChanged = delegate { };
        this.onJoin = delegate { };
        this.onLeave = delegate { };
    }

    /// <summary>
    /// Receives (ready count, seat count).
    /// </summary>
    private Action<int, int> onCountChanged;

    /// <summary>
    /// Receives (new seat count, sign of the change), for example (3, 1) after growing from 2.
    /// </summary>
    private Action<int, int> onSizeChanged;

    private Action<Dictionary<string, uint>> onTiersChanged;

    private Action<string> onJoin;

    private Action<string> onLeave;

    /// <summary>
    /// Synchronized locks the instance while the delegate is combined; invoking the callbacks is
    /// not locked.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCountListener(Action<int, int> a)
    {
        this.onCountChanged += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCountListener(Action<int, int> a)
    {
        this.onCountChanged -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddSizeListener(Action<int, int> a)
    {
        this.onSizeChanged += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveSizeListener(Action<int, int> a)
    {
        this.onSizeChanged -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTiersListener(Action<Dictionary<string, uint>> a)
    {
        this.onTiersChanged += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTiersListener(Action<Dictionary<string, uint>> a)
    {
        this.onTiersChanged -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddJoinListener(Action<string> a)
    {
        this.onJoin += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveJoinListener(Action<string> a)
    {
        this.onJoin -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddLeaveListener(Action<string> a)
    {
        this.onLeave += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveLeaveListener(Action<string> a)
    {
        this.onLeave -= a;
    }

    /// <summary>
    /// Only IsCountingDown is used, to raise the platoon cap from 3 to 4.
    /// </summary>
    [Inject]
    public PremiumPurchaseController Rules {private get {return this.rules; } set {this.rules = value; } }
    
    /// <summary>
    /// Supplies the local ready toggle and the connection state that LeaveStaleRoom checks.
    /// </summary>
    [Inject]
    public MultiplayerRoomClient Chat {private get {return this.chat; } set {this.chat = value; } }
    
    [Inject]
    public RoomJoinService Session {private get {return this.session; } set {this.session = value; } }
    
    /// <summary>
    /// Source of the local tier and the megabot flag; isMegabot suppresses invite display and shows
    /// the blocker.
    /// </summary>
    [Inject]
    public IRobotTier RobotTier {private get {return this.robotTier; } set {this.robotTier = value; } }
    
    [Inject]
    public GarageComponent Guard {private get {return this.guard; } set {this.guard = value; } }
    
    [Inject]
    public RestrictionPolicy Restrictions {private get {return this.restrictions; } set {this.restrictions = value; } }
    
    [Inject]
    public ICursorMode Cursor {private get {return this.cursor; } set {this.cursor = value; } }

    private PremiumPurchaseController rules;

    private MultiplayerRoomClient chat;

    private RoomJoinService session;

    private IRobotTier robotTier;

    private GarageComponent guard;

    private RestrictionPolicy restrictions;

    private ICursorMode cursor;

    public bool IsJoined()
    {
        return PlatoonCoordinator.isInPlatoon;
    }

    /// <summary>
    /// Returns leaderId, not the connector's room id; empty outside a platoon.
    /// </summary>
    public string GetRoomId()
    {
        return PlatoonCoordinator.leaderId;
    }

    /// <summary>
    /// Local player plus members; pending invites are excluded, unlike in GetPlatoonSize.
    /// </summary>
    public int GetSeatCount()
    {
        return PlatoonCoordinator.members.Count + 1;
    }

    /// <summary>
    /// The cursor hook is attached as soon as injection finishes, the tier hook only after
    /// framework initialization.
    /// </summary>
    public void OnDependenciesInjected()
    {
        this.Cursor.OnSwitch += new Action<Mode>(this.OnCursorModeSwitched);
    }

    public void OnFrameworkInitialized()
    {
        this.RobotTier.RegisterOnRobotTierChanged(new Action<uint>(this.OnRobotTierChanged));
    }

    /// <summary>
    /// Removing freshly created delegates works because delegates with the same target and method
    /// compare equal. RoomClient is used directly, while the injected services are tested for null
    /// first.
    /// </summary>
    public void OnFrameworkDestroyed()
    {
        RoomClient.GetInstance().RemoveMessageListener(new Action<Message>(this.OnMessageReceived));
        RoomClient.GetInstance().RemoveRoomCallbacks(null, new Action<string>(this.OnPlayerLeftRoom));
        if (this.RobotTier != null)
        {
            this.RobotTier.UnregisterOnRobotTierChanged(new Action<uint>(this.OnRobotTierChanged));
        }
        if (this.Cursor != null)
        {
            this.Cursor.OnSwitch -= new Action<Mode>(this.OnCursorModeSwitched);
        }
        if (this.Chat != null)
        {
            this.Chat.OnReadyChanged -= new Action<bool>(this.OnLocalReadyChanged);
        }
    }

    /// <summary>
    /// Re-evaluates invite display and the blocker, both of which depend on the megabot flag.
    /// </summary>
    public void RefreshState()
    {
        this.ShowNextInvite();
        this.UpdateBlocker();
    }

    public void ClearBlocker()
    {
        this.HideBlocker();
    }

    public static string GetCurrentRoomId()
    {
        return PlatoonCoordinator.leaderId;
    }

    public static int GetLastCount()
    {
        return PlatoonCoordinator.lastCount;
    }

    /// <summary>
    /// A copy, so callers can change it without touching the platoon.
    /// </summary>
    public static List<string> GetQueuedNames()
    {
        return new List<string>(PlatoonCoordinator.members);
    }

    /// <summary>
    /// Returns the largest of the local tier and every member tier; for a local tier 3 and members
    /// at 5 and 2 the result is 5. RequestRoom passes this to the room request.
    /// </summary>
    public uint GetHighestTier()
    {
        uint num = this.RobotTier.currentTier;
        foreach (KeyValuePair<string, uint> current in PlatoonCoordinator.memberTiers)
        {
            uint value = current.Value;
            if (value > num)
            {
                num = value;
            }
        }
        return num;
    }

    /// <summary>
    /// Switching to Overlay while in a platoon re-sends the current tier to the leader.
    /// </summary>
    private void OnCursorModeSwitched(Mode a)
    {
        if (PlatoonCoordinator.isInPlatoon && a == Mode.Overlay)
        {
            this.SendTierIfInPlatoon(this.RobotTier.currentTier);
        }
    }

    /// <summary>
    /// Tier changes are not reported while Guard or Restrictions report blocking.
    /// </summary>
    private void OnRobotTierChanged(uint a)
    {
        if (!this.Guard.IsBlocking() && !this.Restrictions.IsBlocking())
        {
            this.SendTierIfInPlatoon(a);
        }
    }

    private void SendTierIfInPlatoon(uint a)
    {
        if (PlatoonCoordinator.isInPlatoon)
        {
            this.SendTier(a);
        }
    }

    /// <summary>
    /// Sent to leaderId; on the leader that is its own id, so OnTierUpdate runs locally and
    /// rebroadcasts the roster.
    /// </summary>
    private void SendTier(uint a)
    {
        Message message = Message.Create(ResourceStrings.DecodeString(-1506141742), new object[0]);
        message.Add(a);
        RoomClient.GetInstance().Send(PlatoonCoordinator.leaderId, message);
    }

    /// <summary>
    /// Only the leader acts, reading the second entry as the sender id. A message from the local
    /// player always triggers a rebroadcast, since the roster carries the leader's own current
    /// tier. For another sender the roster goes out only when the stored tier differs, and senders
    /// without a tier entry are ignored.
    /// </summary>
    private void OnTierUpdate(Message a)
    {
        if (PlatoonCoordinator.isLeader)
        {
            uint uInt = a.GetUInt(0u);
            string @string = a.GetString(1u);
            bool flag = false;
            if (PlatoonCoordinator.IsLocalPlayer(@string))
            {
                flag = true;
            }
            else if (PlatoonCoordinator.memberTiers.ContainsKey(@string))
            {
                flag = (PlatoonCoordinator.memberTiers[@string] != uInt);
                PlatoonCoordinator.memberTiers[@string] = uInt;
            }
            if (flag)
            {
                this.BroadcastRoster(PlatoonCoordinator.members);
            }
        }
    }

    /// <summary>
    /// Example: lastCount 2 and a new seat count 3 give onSizeChanged(3, 1); 3 down to 1 gives (1,
    /// -1). Equal counts fire nothing.
    /// </summary>
    private void UpdateLastCount()
    {
        int num = PlatoonCoordinator.lastCount;
        PlatoonCoordinator.lastCount = this.GetSeatCount();
        if (num != PlatoonCoordinator.lastCount && this.onSizeChanged != null)
        {
            this.onSizeChanged(PlatoonCoordinator.lastCount, (int)Mathf.Sign((float)(PlatoonCoordinator.lastCount - num)));
        }
    }

    /// <summary>
    /// Both SetPlayerList and SetLayout call TryStart, so whichever is set last triggers the first
    /// refresh and listener registration.
    /// </summary>
    public void SetPlayerList(PlatoonPlayerList a)
    {
        this.playerList = a;
        this.TryStart();
    }

    public void SetLayout(PlatoonLayout a)
    {
        this.layout = a;
        this.TryStart();
    }

    /// <summary>
    /// The blocker takes no part in starting; UpdateBlocker needs it set before RefreshState runs,
    /// while HideBlocker tolerates null.
    /// </summary>
    public void SetBlocker(PlatoonBlocker a)
    {
        this.blocker = a;
    }

    /// <summary>
    /// A leader already holds every tier, so it requests a room with the highest one. A member
    /// instead sends its tier, and the leader re-requests in OnMemberTierChanged.
    /// </summary>
    public void SubmitTier()
    {
        if (PlatoonCoordinator.isLeader)
        {
            this.RequestRoom();
            return;
        }
        this.SendTierToLeader();
    }

    private void TryStart()
    {
        if (this.playerList != null && this.layout != null)
        {
            this.RefreshLayout();
            this.RegisterListeners();
        }
    }

    /// <summary>
    /// RefreshLayout and ShowNextInvite dereference layout without a check, so SetLayout must run
    /// again before they are reached.
    /// </summary>
    public void ClearLayout()
    {
        this.layout = null;
    }

    public PlatoonLayout GetLayout()
    {
        return this.layout;
    }

    /// <summary>
    /// Each handler is removed before it is added, so calling this on every TryStart leaves one
    /// subscription per handler instead of stacking duplicates.
    /// </summary>
    private void RegisterListeners()
    {
        RoomClient.GetInstance().RemoveMessageListener(new Action<Message>(this.OnMessageReceived));
        RoomClient.GetInstance().RemoveRoomCallbacks(null, new Action<string>(this.OnPlayerLeftRoom));
        this.Chat.OnReadyChanged -= new Action<bool>(this.OnLocalReadyChanged);
        RoomClient.GetInstance().AddMessageListener(new Action<Message>(this.OnMessageReceived));
        RoomClient.GetInstance().AddRoomCallbacks(null, new Action<string>(this.OnPlayerLeftRoom));
        this.Chat.OnReadyChanged += new Action<bool>(this.OnLocalReadyChanged);
    }

    /// <summary>
    /// Every message is logged, then dispatched on its type. A null type is dropped and unknown
    /// types are ignored. Each branch reads entries by position, so the index layout here must
    /// match what the sender wrote.
    /// </summary>
    private void OnMessageReceived(Message a)
    {
        Debug.Log(ResourceStrings.DecodeString(-1506141759) + a);
        string type = a.Type;
        if (type == null)
        {
            return;
        }
        if (type == ResourceStrings.DecodeString(-1506141704))
        {
            string sender = a.GetString(0u);
            this.OnInviteReceived(sender);
        }
        else if (type == ResourceStrings.DecodeString(-1506141776))
        {
            bool accepted = a.GetBoolean(0u);
            uint tier = a.GetUInt(1u);
            string sender = a.GetString(2u);
            this.OnInviteReply(sender, accepted, tier);
        }
        else if (type == ResourceStrings.DecodeString(-1506141922))
        {
            this.OnJoinedPlatoon(a);
        }
        else if (type == ResourceStrings.DecodeString(-1506141804))
        {
            string sender = a.GetString(0u);
            this.OnMemberLeft(sender);
        }
        else if (type == ResourceStrings.DecodeString(-1506141822))
        {
            string sender = a.GetString(0u);
            this.OnKicked(sender);
        }
        else if (type == ResourceStrings.DecodeString(-1506138500))
        {
            string newLeader = a.GetString(0u);
            string oldLeader = a.GetString(1u);
            this.OnLeaderChanged(newLeader, oldLeader);
        }
        else if (type == ResourceStrings.DecodeString(-1506138520))
        {
            this.OnLeaderRosterReceived(a);
        }
        else if (type == ResourceStrings.DecodeString(-1506138560))
        {
            this.OnRosterReceived(a);
        }
        else if (type == ResourceStrings.DecodeString(-1506138567))
        {
            this.OnRoomIdReceived(a);
        }
        else if (type == ResourceStrings.DecodeString(-1506138606))
        {
            this.OnMemberReadyChanged(a);
        }
        else if (type == ResourceStrings.DecodeString(-1506138610))
        {
            this.OnReadyCountReceived(a);
        }
        else if (type == ResourceStrings.DecodeString(-1506138374))
        {
            this.OnMemberTierChanged(a);
        }
        else if (type == ResourceStrings.DecodeString(-1506141742))
        {
            this.OnTierUpdate(a);
        }
    }

    /// <summary>
    /// Runs only on a leader or on a player outside any platoon, such as one whose first invite is
    /// still pending. The roster is written once and the same message is sent to every id in the
    /// given set, then the local layout is refreshed. OnInviteReply passes a snapshot of the old
    /// members, because the newcomer gets a separate join message.
    /// </summary>
    private void BroadcastRoster(IEnumerable<string> a)
    {
        if (PlatoonCoordinator.isLeader || !PlatoonCoordinator.isInPlatoon)
        {
            Message message = Message.Create(ResourceStrings.DecodeString(-1506138560), new object[0]);
            this.WriteRoster(message);
            using (IEnumerator<string> enumerator = a.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    RoomClient.GetInstance().Send(current, message);
                }
            }
            this.RefreshLayout();
        }
    }

    /// <summary>
    /// Accepted only when the last entry matches the known leader. State is replaced, not merged:
    /// members, tiers and invites are cleared and refilled from the WriteRoster layout, skipping
    /// the local id. Example: count 2, entries (A,4) and (B,6), pending count 1 and C; on player B
    /// this yields members {A}, tiers {A:4} and pending {C}.
    /// </summary>
    private void OnRosterReceived(Message a)
    {
        if (a.GetString((uint)(a.Count - 1)) != PlatoonCoordinator.leaderId)
        {
            return;
        }
        uint num = 0u;
        PlatoonCoordinator.members.Clear();
        PlatoonCoordinator.pendingInvites.Clear();
        PlatoonCoordinator.memberTiers.Clear();
        int i = a.GetInt(num++);
        int j = 0;
        while (j < i)
        {
            string @string = a.GetString(num++);
            uint uInt = a.GetUInt(num++);
            if (@string != RoomClient.GetInstance().GetCurrentRoomId())
            {
                PlatoonCoordinator.members.Add(@string);
                PlatoonCoordinator.memberTiers.Add(@string, uInt);
            }
            j++;
        }
        this.onTiersChanged(PlatoonCoordinator.memberTiers);
        int i2 = a.GetInt(num++);
        int k = 0;
        while (k < i2)
        {
            string string2 = a.GetString(num++);
            if (string2 != RoomClient.GetInstance().GetCurrentRoomId())
            {
                PlatoonCoordinator.pendingInvites.Add(string2);
            }
            k++;
        }
        this.RefreshLayout();
    }

    /// <summary>
    /// A non-leader in a platoon gets the member layout; a leader and a player outside any platoon
    /// both get the leader layout.
    /// </summary>
    private void RefreshLayout()
    {
        PlatoonLayout.Players playersLay = (!PlatoonCoordinator.isLeader && PlatoonCoordinator.isInPlatoon) ? PlatoonLayout.Players.Member : PlatoonLayout.Players.Leader;
        this.layout.SetPlayersLayout(playersLay);
        this.layout.SetLeader(PlatoonCoordinator.leaderId);
        this.layout.UpdatePlayers(RoomClient.GetInstance().GetCurrentRoomId(), PlatoonCoordinator.leaderId, PlatoonCoordinator.members, PlatoonCoordinator.pendingInvites);
        this.UpdateLastCount();
    }

    /// <summary>
    /// The typed name is prefixed to form the id. Checks run in order: not the local player, below
    /// the cap, not already a member or invitee, then an asynchronous existence check before the
    /// invite is sent. Cap example: 2 members and 1 pending give size 4, which reaches both the
    /// normal cap of 3 and the raised cap of 4.
    /// </summary>
    public void RequestJoin(string a)
    {
        string playerId = ResourceStrings.DecodeString(-1506112608) + a;
        if (playerId == RoomClient.GetInstance().GetCurrentRoomId())
        {
            this.layout.ShowFeedback(PlatoonCoordinator.IFeedBackMessage.InvalidRandomPlayer);
            return;
        }
        if (this.GetPlatoonSize() >= this.GetMaxPlatoonSize())
        {
            this.layout.ShowFeedback(PlatoonCoordinator.IFeedBackMessage.MaxPlayersReached);
            return;
        }
        if (PlatoonCoordinator.members.Contains(playerId) || PlatoonCoordinator.pendingInvites.Contains(playerId))
        {
            this.layout.ShowFeedback(PlatoonCoordinator.IFeedBackMessage.IsAlreadyInPlatoon);
            return;
        }
        RoomClient.GetInstance().CheckUserExists(playerId, delegate(bool exists)
        {
            if (!exists)
            {
                this.layout.ShowFeedback(PlatoonCoordinator.IFeedBackMessage.PlayerNotFound);
                return;
            }
            // In the first callback, a player outside any platoon becomes leader before the
            // invitee is recorded, so BroadcastRoster passes its role test. The second callback
            // undoes the pending entry and reports the player offline.
            RoomClient.GetInstance().SendToRoom(playerId, Message.Create(ResourceStrings.DecodeString(-1506141704), new object[0]), delegate
            {
                if (!PlatoonCoordinator.isInPlatoon)
                {
                    PlatoonCoordinator.isLeader = true;
                }
                PlatoonCoordinator.pendingInvites.Add(playerId);
                this.BroadcastRoster(PlatoonCoordinator.members);
            }, delegate
            {
                PlatoonCoordinator.pendingInvites.Remove(playerId);
                this.layout.ShowFeedback(PlatoonCoordinator.IFeedBackMessage.IsNotOnline);
            });
        });
    }

    /// <summary>
    /// Listeners hear about each incoming invite; showing it may wait until the layout is active.
    /// </summary>
    private void OnInviteReceived(string a)
    {
        PlatoonCoordinator.incomingInvites.Add(a);
        this.onJoin(a);
        this.ShowNextInvite();
    }

    /// <summary>
    /// Accepting first leaves any current platoon, or disbands one still forming through pending
    /// invites. It then clears leadership and waits for the inviter's join message. Declining moves
    /// on to the next invite. In both cases the reply carries the answer and the local tier, and if
    /// that send fails the next invite is shown.
    /// </summary>
    private void OnInviteAnswered(string a, bool b)
    {
        PlatoonCoordinator.incomingInvites.Remove(a);
        this.onLeave(a);
        if (b)
        {
            if (PlatoonCoordinator.isInPlatoon || PlatoonCoordinator.pendingInvites.Count > 0)
            {
                this.LeaveRoom();
            }
            PlatoonCoordinator.isLeader = false;
            PlatoonCoordinator.isInPlatoon = false;
            PlatoonCoordinator.leaderId = string.Empty;
        }
        else
        {
            this.ShowNextInvite();
        }
        RoomClient.GetInstance().SendToRoom(a, Message.Create(ResourceStrings.DecodeString(-1506141776), new object[]
        {
            b,
            this.RobotTier.currentTier
        }), null, delegate
        {
            this.ShowNextInvite();
        });
    }

    /// <summary>
    /// The join message is built only once WaitForRoomId sees a room id. It holds the roster
    /// followed by the ready count and the ready ids. The target id is captured before the wait.
    /// </summary>
    private void SendReadyRosterWhenReady(string a)
    {
        string targetId = a;
        this.WaitForRoomId(delegate(string roomId)
        {
            Message message = Message.Create(ResourceStrings.DecodeString(-1506141922), new object[0]);
            this.WriteRoster(message);
            message.Add(this.readyPlayers.Count);
            using (HashSet<string>.Enumerator enumerator = this.readyPlayers.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    string current = enumerator.Current;
                    message.Add(current);
                }
            }
            RoomClient.GetInstance().Send(targetId, message);
        });
    }

    /// <summary>
    /// HashSet makes no promise about order, so which invite appears first is not defined. Nothing
    /// is shown while the layout is inactive or the robot is a megabot.
    /// </summary>
    private void ShowNextInvite()
    {
        if (this.layout.gameObject.activeInHierarchy && PlatoonCoordinator.incomingInvites.Count > 0 && !this.RobotTier.isMegabot)
        {
            string platoonId = PlatoonCoordinator.incomingInvites.First<string>();
            this.layout.ShowInvite(PlatoonCoordinator.StripPrefix(platoonId), delegate(bool a)
            {
                this.OnInviteAnswered(platoonId, a);
            });
        }
    }

    /// <summary>
    /// Requires blocker to be set; the blocker is active exactly when the robot is a megabot.
    /// </summary>
    private void UpdateBlocker()
    {
        this.blocker.SetActive(this.RobotTier.isMegabot);
    }

    private void HideBlocker()
    {
        if (this.blocker != null)
        {
            this.blocker.SetActive(false);
        }
    }

    /// <summary>
    /// Replies from ids that were not invited are ignored. On acceptance the local player leads
    /// with its own id. Members are copied before the newcomer is added, so the roster reaches
    /// existing members while the newcomer gets the fuller join message once a room id exists. The
    /// newcomer starts not ready, and a room is requested again because the highest tier may have
    /// risen. Dictionary.Add throws if the id already has a tier. A decline only rebroadcasts the
    /// shorter pending list.
    /// </summary>
    private void OnInviteReply(string a, bool b, uint c)
    {
        if (PlatoonCoordinator.pendingInvites.Contains(a))
        {
            PlatoonCoordinator.pendingInvites.Remove(a);
            if (b)
            {
                PlatoonCoordinator.leaderId = RoomClient.GetInstance().GetCurrentRoomId();
                PlatoonCoordinator.isInPlatoon = true;
                List<string> list = new List<string>(PlatoonCoordinator.members);
                PlatoonCoordinator.members.Add(a);
                PlatoonCoordinator.memberTiers.Add(a, c);
                this.onTiersChanged(PlatoonCoordinator.memberTiers);
                this.SetMemberReady(a, false);
                this.RequestRoom();
                this.SendReadyRosterWhenReady(a);
                this.BroadcastRoster(list);
                return;
            }
            this.BroadcastRoster(PlatoonCoordinator.members);
        }
    }

    /// <summary>
    /// Works like OnRosterReceived but without the leader check, and it also replaces the ready
    /// set. The string after the ready list becomes the leader id.
    /// </summary>
    private void OnJoinedPlatoon(Message a)
    {
        PlatoonCoordinator.isInPlatoon = true;
        uint num = 0u;
        PlatoonCoordinator.members.Clear();
        PlatoonCoordinator.pendingInvites.Clear();
        PlatoonCoordinator.memberTiers.Clear();
        int i = a.GetInt(num++);
        int j = 0;
        while (j < i)
        {
            string @string = a.GetString(num++);
            uint uInt = a.GetUInt(num++);
            if (@string != RoomClient.GetInstance().GetCurrentRoomId())
            {
                PlatoonCoordinator.members.Add(@string);
                PlatoonCoordinator.memberTiers.Add(@string, uInt);
            }
            j++;
        }
        this.onTiersChanged(PlatoonCoordinator.memberTiers);
        int i2 = a.GetInt(num++);
        int k = 0;
        while (k < i2)
        {
            string string2 = a.GetString(num++);
            if (string2 != RoomClient.GetInstance().GetCurrentRoomId())
            {
                PlatoonCoordinator.pendingInvites.Add(string2);
            }
            k++;
        }
        this.readyPlayers.Clear();
        int i3 = a.GetInt(num++);
        int l = 0;
        while (l < i3)
        {
            string string3 = a.GetString(num++);
            if (string3 != RoomClient.GetInstance().GetCurrentRoomId())
            {
                this.readyPlayers.Add(string3);
            }
            l++;
        }
        PlatoonCoordinator.leaderId = a.GetString(num++);
        this.RefreshLayout();
    }

    /// <summary>
    /// Both callbacks go to SetRoomId, so whatever string the connector hands back becomes the
    /// stored room id.
    /// </summary>
    private void RequestRoom()
    {
        RoomConnector2.GetInstance().RequestRoomId(this.Session, this.GetHighestTier(), new Action<string>(this.SetRoomId), new Action<string>(this.SetRoomId));
    }

    private void SendTierToLeader()
    {
        Message message = Message.Create(ResourceStrings.DecodeString(-1506138374), new object[0]);
        message.Add(this.RobotTier.currentTier);
        RoomClient.GetInstance().Send(PlatoonCoordinator.leaderId, message);
    }

    /// <summary>
    /// The sender is the last entry. The indexer adds an unknown sender rather than throwing, no
    /// role check is made, and the room is re-requested for the new highest tier.
    /// </summary>
    private void OnMemberTierChanged(Message a)
    {
        uint uInt = a.GetUInt(0u);
        string @string = a.GetString((uint)(a.Count - 1));
        PlatoonCoordinator.memberTiers[@string] = uInt;
        this.onTiersChanged(PlatoonCoordinator.memberTiers);
        this.RequestRoom();
    }

    /// <summary>
    /// isInPlatoon is cleared first. A leader disbands, handing leadership to one member; a member
    /// tells the leader it left and clears its local copy. isLeader is cleared after Disband and
    /// before SetRoomId, so no room id is broadcast on the way out.
    /// </summary>
    public void LeaveRoom()
    {
        PlatoonCoordinator.isInPlatoon = false;
        if (PlatoonCoordinator.isLeader)
        {
            this.Disband();
            PlatoonCoordinator.isLeader = false;
        }
        else
        {
            if (string.IsNullOrEmpty(PlatoonCoordinator.leaderId))
            {
                Debug.LogException(new Exception(ResourceStrings.DecodeString(-1506138409)));
            }
            else
            {
                RoomClient.GetInstance().Send(PlatoonCoordinator.leaderId, Message.Create(ResourceStrings.DecodeString(-1506141804), new object[0]));
            }
            PlatoonCoordinator.members.Clear();
            PlatoonCoordinator.pendingInvites.Clear();
            this.readyPlayers.Clear();
            PlatoonCoordinator.memberTiers.Clear();
            this.onTiersChanged(PlatoonCoordinator.memberTiers);
        }
        PlatoonCoordinator.leaderId = string.Empty;
        this.RefreshLayout();
        this.onCountChanged(0, this.GetSeatCount());
        this.SetRoomId(string.Empty);
    }

    private void OnMemberLeft(string a)
    {
        this.RemoveMember(a);
    }

    /// <summary>
    /// Sends the prefixed id the message type that OnKicked handles, then drops that id locally,
    /// which removes a member or withdraws an invite.
    /// </summary>
    public void AddPlayerByName(string a)
    {
        string text = ResourceStrings.DecodeString(-1506112608) + a;
        RoomClient.GetInstance().Send(text, Message.Create(ResourceStrings.DecodeString(-1506141822), new object[0]));
        this.RemoveMember(text);
    }

    /// <summary>
    /// Removes the id from every collection. With no members or invitees left the platoon resets;
    /// otherwise a new room is requested since the highest tier may have dropped. The roster and
    /// ready count go out afterwards, and after a reset BroadcastRoster still passes its role test
    /// because isInPlatoon is false.
    /// </summary>
    private void RemoveMember(string a)
    {
        PlatoonCoordinator.members.Remove(a);
        PlatoonCoordinator.pendingInvites.Remove(a);
        this.readyPlayers.Remove(a);
        PlatoonCoordinator.memberTiers.Remove(a);
        this.onTiersChanged(PlatoonCoordinator.memberTiers);
        if (PlatoonCoordinator.members.Count == 0 && PlatoonCoordinator.pendingInvites.Count == 0)
        {
            this.ResetPlatoon();
        }
        else
        {
            this.RequestRoom();
        }
        this.BroadcastRoster(PlatoonCoordinator.members);
        this.onCountChanged(this.readyPlayers.Count, this.GetSeatCount());
    }

    /// <summary>
    /// A kick from anyone but the leader withdraws that player's invite, and listeners are told
    /// only if one existed. A kick from the leader resets and empties the platoon; ResetPlatoon
    /// runs first, so leaderId is already empty when the layout refreshes.
    /// </summary>
    private void OnKicked(string a)
    {
        if (a != PlatoonCoordinator.leaderId)
        {
            if (PlatoonCoordinator.incomingInvites.Remove(a))
            {
                this.onLeave(a);
            }
            return;
        }
        this.ResetPlatoon();
        PlatoonCoordinator.incomingInvites.Remove(a);
        this.onLeave(a);
        PlatoonCoordinator.members.Clear();
        PlatoonCoordinator.pendingInvites.Clear();
        this.readyPlayers.Clear();
        PlatoonCoordinator.memberTiers.Clear();
        this.onCountChanged(0, this.GetSeatCount());
        this.RefreshLayout();
    }

    /// <summary>
    /// Layout: room id, seat count, then id and tier for members that have a tier, then the local
    /// id and tier. The room id is the one SetRoomId stored in RoomJoinService.PendingError.
    /// </summary>
    private void BroadcastRoomId()
    {
        Message message = Message.Create(ResourceStrings.DecodeString(-1506138567), new object[]
        {
            RoomJoinService.PendingError
        });
        message.Add(this.GetSeatCount());
        using (HashSet<string>.Enumerator enumerator = PlatoonCoordinator.members.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string current = enumerator.Current;
                if (PlatoonCoordinator.memberTiers.ContainsKey(current))
                {
                    message.Add(current);
                    message.Add(PlatoonCoordinator.memberTiers[current]);
                }
            }
        }
        message.Add(RoomClient.GetInstance().GetCurrentRoomId());
        message.Add(this.RobotTier.currentTier);
        using (HashSet<string>.Enumerator enumerator2 = PlatoonCoordinator.members.GetEnumerator())
        {
            while (enumerator2.MoveNext())
            {
                string current2 = enumerator2.Current;
                RoomClient.GetInstance().Send(current2, message);
            }
        }
    }

    /// <summary>
    /// Reads the BroadcastRoomId layout. Tiers are updated in place without clearing, the local id
    /// is skipped, and the first entry is stored as this player's room id.
    /// </summary>
    private void OnRoomIdReceived(Message a)
    {
        uint num = 0u;
        string @string = a.GetString(num++);
        int i = a.GetInt(num++);
        int j = 0;
        while (j < i)
        {
            string string2 = a.GetString(num++);
            uint uInt = a.GetUInt(num++);
            if (string2 != RoomClient.GetInstance().GetCurrentRoomId())
            {
                PlatoonCoordinator.memberTiers[string2] = uInt;
            }
            j++;
        }
        this.onTiersChanged(PlatoonCoordinator.memberTiers);
        this.SetRoomId(@string);
    }

    /// <summary>
    /// A member forwards its flag to the leader. The leader records itself under leaderId, which is
    /// its own id. Outside a platoon the toggle is ignored.
    /// </summary>
    private void OnLocalReadyChanged(bool a)
    {
        if (PlatoonCoordinator.isInPlatoon)
        {
            if (!PlatoonCoordinator.isLeader)
            {
                RoomClient.GetInstance().Send(PlatoonCoordinator.leaderId, Message.Create(ResourceStrings.DecodeString(-1506138606), new object[]{a}));
                return;
            }
            this.SetMemberReady(PlatoonCoordinator.leaderId, a);
        }
    }

    /// <summary>
    /// The flag comes first; the second entry is read as the sender id.
    /// </summary>
    private void OnMemberReadyChanged(Message a)
    {
        bool uBoolean = a.GetBoolean(0u);
        string @string = a.GetString(1u);
        this.SetMemberReady(@string, uBoolean);
    }

    /// <summary>
    /// Updates the set, sends the new count to every member, then feeds the same message to
    /// OnReadyCountReceived so local listeners get (ready count, seat count) too. Adding an id
    /// twice or removing an absent one leaves the count unchanged, but the count is still sent.
    /// </summary>
    private void SetMemberReady(string a, bool b)
    {
        if (b)
        {
            this.readyPlayers.Add(a);
        }
        else
        {
            this.readyPlayers.Remove(a);
        }
        Message message = Message.Create(ResourceStrings.DecodeString(-1506138610), new object[]
        {
            this.readyPlayers.Count
        });
        using (HashSet<string>.Enumerator enumerator = PlatoonCoordinator.members.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string current = enumerator.Current;
                RoomClient.GetInstance().Send(current, message);
            }
        }
        this.OnReadyCountReceived(message);
    }

    private void OnReadyCountReceived(Message a)
    {
        int num = a.GetInt(0u);
        this.onCountChanged(num, this.GetSeatCount());
    }

    /// <summary>
    /// Invitees get the kick message. If any member exists, all members get a leader-changed
    /// message naming the first one from the set as successor. Local collections are then emptied,
    /// and the caller clears the flags.
    /// </summary>
    private void Disband()
    {
        string text = this.GetFirstMember();
        Message message = Message.Create(ResourceStrings.DecodeString(-1506141822), new object[0]);
        using (HashSet<string>.Enumerator enumerator = PlatoonCoordinator.pendingInvites.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string current = enumerator.Current;
                RoomClient.GetInstance().Send(current, message);
            }
        }
        if (!string.IsNullOrEmpty(text))
        {
            Message message2 = Message.Create(ResourceStrings.DecodeString(-1506138500), new object[0]);
            message2.Add(text);
            using (HashSet<string>.Enumerator enumerator2 = PlatoonCoordinator.members.GetEnumerator())
            {
                while (enumerator2.MoveNext())
                {
                    string current2 = enumerator2.Current;
                    RoomClient.GetInstance().Send(current2, message2);
                }
            }
        }
        PlatoonCoordinator.pendingInvites.Clear();
        PlatoonCoordinator.members.Clear();
        PlatoonCoordinator.memberTiers.Clear();
        this.onTiersChanged(PlatoonCoordinator.memberTiers);
    }

    /// <summary>
    /// Ignored unless the old leader is the current one. The old leader is removed first. If anyone
    /// else remains, counting pending invites, the named successor takes over; when that is the
    /// local player, it re-sends invites and rosters and requests a room. Otherwise the platoon
    /// resets.
    /// </summary>
    private void OnLeaderChanged(string a, string b)
    {
        if (b == PlatoonCoordinator.leaderId)
        {
            PlatoonCoordinator.members.Remove(b);
            PlatoonCoordinator.memberTiers.Remove(b);
            this.onTiersChanged(PlatoonCoordinator.memberTiers);
            if (this.GetPlatoonSize() > 1)
            {
                PlatoonCoordinator.leaderId = a;
                if (PlatoonCoordinator.leaderId == RoomClient.GetInstance().GetCurrentRoomId())
                {
                    PlatoonCoordinator.isLeader = true;
                    this.TakeLeadership();
                    this.RequestRoom();
                }
                else
                {
                    PlatoonCoordinator.isLeader = false;
                }
            }
            else
            {
                this.ResetPlatoon();
            }
            this.RefreshLayout();
        }
    }

    /// <summary>
    /// Accepted from a member or the current leader. The sender becomes leader before
    /// OnRosterReceived runs, so that method's leader check passes.
    /// </summary>
    private void OnLeaderRosterReceived(Message a)
    {
        string sender = a.GetString((uint)(a.Count - 1));
        if (!PlatoonCoordinator.members.Contains(sender) && sender != PlatoonCoordinator.leaderId)
        {
            return;
        }
        PlatoonCoordinator.leaderId = sender;
        this.OnRosterReceived(a);
    }

    /// <summary>
    /// Run by a new leader. Invites are sent again and dropped if delivery fails. Members get the
    /// leader roster and are removed if delivery to them fails. Each failure rebroadcasts the
    /// roster.
    /// </summary>
    private void TakeLeadership()
    {
        using (HashSet<string>.Enumerator enumerator = PlatoonCoordinator.pendingInvites.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string invitee = enumerator.Current;
                RoomClient.GetInstance().SendToRoom(invitee, Message.Create(ResourceStrings.DecodeString(-1506141704), new object[0]), null, delegate
                {
                    PlatoonCoordinator.pendingInvites.Remove(invitee);
                    this.BroadcastRoster(PlatoonCoordinator.members);
                });
            }
        }
        Message message = Message.Create(ResourceStrings.DecodeString(-1506138520), new object[0]);
        this.WriteRoster(message);
        using (HashSet<string>.Enumerator enumerator2 = PlatoonCoordinator.members.GetEnumerator())
        {
            while (enumerator2.MoveNext())
            {
                string item = enumerator2.Current;
                RoomClient.GetInstance().SendToRoom(item, message, null, delegate
                {
                    PlatoonCoordinator.members.Remove(item);
                    PlatoonCoordinator.memberTiers.Remove(item);
                    this.BroadcastRoster(PlatoonCoordinator.members);
                    this.onTiersChanged(PlatoonCoordinator.memberTiers);
                });
            }
        }
    }

    /// <summary>
    /// True when no member compares lower than the local id under the culture-sensitive
    /// string.Compare, so the smallest id takes over. Example: local b with members c and d gives
    /// true, and a member a gives false. An empty member set gives true.
    /// </summary>
    private bool IsNextLeader()
    {
        using (HashSet<string>.Enumerator enumerator = PlatoonCoordinator.members.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string current = enumerator.Current;
                if (string.Compare(RoomClient.GetInstance().GetCurrentRoomId(), current) > 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Layout: count (members plus one), each member id and tier, the local id and tier, then the
    /// pending count and pending ids. Every reader depends on this exact order.
    /// </summary>
    private void WriteRoster(Message a)
    {
        a.Add(PlatoonCoordinator.members.Count + 1);
        using (HashSet<string>.Enumerator enumerator = PlatoonCoordinator.members.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                string current = enumerator.Current;
                a.Add(current);
                a.Add(PlatoonCoordinator.memberTiers[current]);
            }
        }
        a.Add(RoomClient.GetInstance().GetCurrentRoomId());
        a.Add(this.RobotTier.currentTier);
        a.Add(PlatoonCoordinator.pendingInvites.Count);
        using (HashSet<string>.Enumerator enumerator2 = PlatoonCoordinator.pendingInvites.GetEnumerator())
        {
            while (enumerator2.MoveNext())
            {
                string current2 = enumerator2.Current;
                a.Add(current2);
            }
        }
    }

    /// <summary>
    /// Which member comes first depends on HashSet enumeration; returns an empty string when there
    /// are no members.
    /// </summary>
    private string GetFirstMember()
    {
        if (PlatoonCoordinator.members.Count > 0)
        {
            return PlatoonCoordinator.members.First<string>();
        }
        return string.Empty;
    }

    /// <summary>
    /// Case-insensitive, unlike the == comparisons used elsewhere on ids.
    /// </summary>
    public static bool IsLocalPlayer(string a)
    {
        return string.Compare(a, RoomClient.GetInstance().GetCurrentRoomId(), true) == 0;
    }

    /// <summary>
    /// True when leaderId is the local id, ignoring case.
    /// </summary>
    public bool IsRoomOwner()
    {
        return PlatoonCoordinator.IsLocalPlayer(PlatoonCoordinator.leaderId);
    }

    private void WaitForRoomId(Action<string> a)
    {
        TaskRunner.Instance.Run(this.WaitForRoomIdRoutine(a));
    }

    /// <summary>
    /// Yields null each step until the connector reports a non-empty room id, then hands that id to
    /// the callback. There is no limit on how long it waits.
    /// </summary>
    private IEnumerator WaitForRoomIdRoutine(Action<string> a)
    {
        while (string.IsNullOrEmpty(RoomConnector2.GetInstance().GetRoomId()))
        {
            yield return null;
        }
        a(RoomConnector2.GetInstance().GetRoomId());
    }

    /// <summary>
    /// The id is kept in RoomJoinService.PendingError, a stale chat room is left, and a leader
    /// forwards the id to members. LeaveRoom and ResetPlatoon pass empty to clear it.
    /// </summary>
    private void SetRoomId(string a)
    {
        RoomJoinService.PendingError = a;
        this.LeaveStaleRoom();
        if (PlatoonCoordinator.isLeader)
        {
            this.BroadcastRoomId();
        }
    }

    /// <summary>
    /// Leaves only when the connector's room differs from the stored id and the chat client is both
    /// connected and joining.
    /// </summary>
    private void LeaveStaleRoom()
    {
        if (RoomConnector2.GetInstance().GetRoomId() != RoomJoinService.PendingError && this.Chat.IsConnected() && this.Chat.IsJoining())
        {
            this.Chat.LeaveRoom();
        }
    }

    /// <summary>
    /// Ids the platoon does not know are ignored. Otherwise the id is dropped everywhere and
    /// listeners are told, and if nobody remains the platoon resets. A departing leader is replaced
    /// by the local player only when IsNextLeader agrees; other players wait for the new leader's
    /// roster. A departing ordinary member triggers a roster broadcast.
    /// </summary>
    private void OnPlayerLeftRoom(string a)
    {
        if (!PlatoonCoordinator.members.Contains(a) && !PlatoonCoordinator.incomingInvites.Contains(a) && !PlatoonCoordinator.pendingInvites.Contains(a))
        {
            return;
        }
        bool flag = PlatoonCoordinator.members.Remove(a);
        PlatoonCoordinator.incomingInvites.Remove(a);
        PlatoonCoordinator.pendingInvites.Remove(a);
        this.onLeave(a);
        if (PlatoonCoordinator.memberTiers.Remove(a))
        {
            this.onTiersChanged(PlatoonCoordinator.memberTiers);
        }
        // The reset clears leaderId, so the leader check below matches only when others remain.
        if (PlatoonCoordinator.members.Count + PlatoonCoordinator.pendingInvites.Count <= 0)
        {
            this.ResetPlatoon();
        }
        if (a == PlatoonCoordinator.leaderId)
        {
            if (this.IsNextLeader())
            {
                PlatoonCoordinator.leaderId = RoomClient.GetInstance().GetCurrentRoomId();
                PlatoonCoordinator.isLeader = true;
                this.TakeLeadership();
                this.RefreshLayout();
                return;
            }
        }
        else if (flag)
        {
            this.BroadcastRoster(PlatoonCoordinator.members);
        }
    }

    /// <summary>
    /// Clears the role flags and the room id but leaves the collections to the caller.
    /// </summary>
    private void ResetPlatoon()
    {
        PlatoonCoordinator.isInPlatoon = false;
        PlatoonCoordinator.isLeader = false;
        PlatoonCoordinator.leaderId = string.Empty;
        this.SetRoomId(string.Empty);
    }

    /// <summary>
    /// Removes the prefix that RequestJoin and AddPlayerByName add, for display; ids without it
    /// pass through unchanged.
    /// </summary>
    internal static string StripPrefix(string a)
    {
        string value = ResourceStrings.DecodeString(-1506112608);
        if (a.StartsWith(value))
        {
            return a.Substring(value.Length);
        }
        return a;
    }

    private int GetPlatoonSize()
    {
        return PlatoonCoordinator.members.Count + PlatoonCoordinator.pendingInvites.Count + 1;
    }

    /// <summary>
    /// 3 normally, 4 while Rules reports a countdown; compared against GetPlatoonSize, which counts
    /// self, members and pending invites.
    /// </summary>
    private int GetMaxPlatoonSize()
    {
        bool flag = this.Rules.IsCountingDown();
        return 3 + (flag ? 1 : 0);
    }
}
