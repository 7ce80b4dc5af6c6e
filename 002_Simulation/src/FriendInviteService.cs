/*
 * Manages the local player's friend list and invite flow over a PlayerIO room connection.
 * InviteFriend, AcceptInvite, DeclineInvite and CancelInvite send events through SendFriendEvent.
 * Incoming room messages are dispatched by type in OnMessage, which updates friendList through
 * AddOrUpdateFriend or RemoveFriend, answers some types with a direct notice, and raises the
 * listener actions. Every change to friendList ends in UpdateLayout, which pushes the list to the
 * bound FriendLayout if there is one. OnFriendListChanged also prunes the static FriendNames map.
 * SubscribeMessages has to run before messages can arrive, and it also requests the initial list.
 */
using PlayerIOClient;
using Svelto.Context;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Random = UnityEngine.Random;

internal sealed class FriendInviteService : InjectableBehaviour, IWaitForFrameworkDestruction {
    [Svelto.IoC.Inject]
    public gw Lifecycle { private get; set; }

    [Svelto.IoC.Inject]
    public ChatController FriendStore { private get; set; }

    private FriendLayout layout;
    /// <summary>
    /// Blocks a second InviteFriend while one is in flight. It is set when an invite event is sent
    /// and cleared by the invite-sent and error message types and by SubscribeMessages or
    /// UnsubscribeMessages.
    /// </summary>
    private bool isInviting;
    private aad friendList;
    /// <summary>
    /// Static, so the map from player key to display name is shared by every instance. Entries are
    /// added by RegisterFriendName and removed by PruneFriendNames.
    /// </summary>
    public static Dictionary<string, string> FriendNames = new Dictionary<string, string>();
    /// <summary>
    /// Maps error codes to display text. ShowError indexes it directly, so a code without an entry
    /// here throws KeyNotFoundException.
    /// </summary>
    private Dictionary<ErrorCode, string> statusMessages;
    private Action friendsChanged;
    private Action listRefreshed;
    private Action<string> inviteAdded;
    private Action<string> friendUpdated;

    public FriendInviteService()
    {
        this.friendList = new aad();
        Dictionary<ErrorCode, string> dictionary = new Dictionary<ErrorCode, string>();
        dictionary.Add(ErrorCode.RecieveInvite, ResourceStrings.DecodeString(-1506101637));
        dictionary.Add(ErrorCode.Idle, ResourceStrings.DecodeString(-1506101675));
        dictionary.Add(ErrorCode.AcceptedInvite, ResourceStrings.DecodeString(-1506101685));
        dictionary.Add(ErrorCode.Dead, ResourceStrings.DecodeString(-1506101725));
        dictionary.Add(ErrorCode.Joining, ResourceStrings.DecodeString(-1506105117));
        dictionary.Add(ErrorCode.Joined, ResourceStrings.DecodeString(-1506101758));
        dictionary.Add(ErrorCode.You, ResourceStrings.DecodeString(-1506101512));
        dictionary.Add(ErrorCode.NoJoin, ResourceStrings.DecodeString(-1506101537));
        this.statusMessages = dictionary;
        // Empty lambdas keep every listener action non-null, so each can be invoked without a
        // check.
        this.friendsChanged = () => {};
        this.listRefreshed = () => {};
        this.inviteAdded = a => {};
        this.friendUpdated = a => {};
    }

    /// <summary>
    /// Synchronized locks on this instance, so adding and removing listeners cannot race each
    /// other; invoking them takes no lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddFriendsChangedListener(Action a)
    {
        this.friendsChanged += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveFriendsChangedListener(Action a)
    {
        this.friendsChanged -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddListRefreshedListener(Action a)
    {
        this.listRefreshed += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveListRefreshedListener(Action a)
    {
        this.listRefreshed -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddInviteAddedListener(Action<string> a)
    {
        this.inviteAdded += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveInviteAddedListener(Action<string> a)
    {
        this.inviteAdded -= a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddFriendUpdatedListener(Action<string> a)
    {
        this.friendUpdated += a;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveFriendUpdatedListener(Action<string> a)
    {
        this.friendUpdated -= a;
    }

    /// <summary>
    /// Binding pushes the current list at once, so a layout attached late still shows existing
    /// friends.
    /// </summary>
    public void BindLayout(FriendLayout a)
    {
        this.layout = a;
        this.UpdateLayout();
    }

    public void UnbindLayout()
    {
        this.layout = null;
    }

    public void InviteFriend(string a)
    {
        // While an invite is in flight, further calls do nothing, including the telemetry call
        // below.
        if (!this.isInviting) {
            string text = RoomClient.GetInstance().GetCurrentRoomId();
            // A player key is the decoded prefix plus the name. The same prefix is used by
            // GetLocalPlayerKey and removed by StripKeyPrefix.
            string username = ResourceStrings.DecodeString(-1506112608) + a;
            // A case-insensitive match with the current room id is reported through the layout
            // with ErrorCode.You, and nothing is sent.
            if (string.Compare(username, RoomClient.GetInstance().GetCurrentRoomId(), true)==0) {
                ErrorCode errorCode = ErrorCode.You;
                this.layout.rgj(errorCode, this.statusMessages[errorCode]);
            } else {
                this.isInviting = true;
                Print.Log(ResourceStrings.DecodeString(-1506101575));
                // The event carries the room id as sender and the prefixed name as recipient.
                this.SendFriendEvent(ResourceStrings.DecodeString(-1506115552), text, username);
            }
            Telemetry.ShowPromoA();
        }
    }

    /// <summary>
    /// Sends the event and notifies friendUpdated only; friendList is changed by OnMessage and
    /// SetFriendList, not here.
    /// </summary>
    public void AcceptInvite(string friendName)
    {
        this.SendFriendEvent(ResourceStrings.DecodeString(-1506115553), RoomClient.GetInstance().GetCurrentRoomId(), ResourceStrings.DecodeString(-1506112608) + friendName);
        this.friendUpdated(friendName);
        Telemetry.ShowPromoB();
    }

    public void DeclineInvite(string friendName)
    {
        this.SendFriendEvent(ResourceStrings.DecodeString(-1506115572), RoomClient.GetInstance().GetCurrentRoomId(), ResourceStrings.DecodeString(-1506112608) + friendName);
        this.friendUpdated(friendName);
        Telemetry.ShowPromoC();
    }

    public void CancelInvite(string friendName)
    {
        this.SendFriendEvent(ResourceStrings.DecodeString(-1506101604), RoomClient.GetInstance().GetCurrentRoomId(), ResourceStrings.DecodeString(-1506112608) + friendName);
        this.friendUpdated(friendName);
        Telemetry.ShowPromoD();
    }

    public void SubmitFriendRequest(string friendName)
    {
        string text = ResourceStrings.DecodeString(-1506112608) + friendName;
        // The first callback's string is stored as the display name for this prefixed key, and the
        // second callback's string is handed to the layout through rgl.
        FriendCubeSharing.SendBlueprintToFriend(RoomClient.GetInstance().GetCurrentRoomId(), text, 
        delegate(string a){
            this.RegisterFriendName(text, a);
        }
        , 
        delegate(string a){
            this.layout.rgl(a);
        });
    }

    internal void SubscribeMessages(RoomConnection connection)
    {
        // Both room callbacks go to OnRoomPlayerChanged, and the friend list is requested once the
        // listeners are in place.
        this.isInviting = false;
        RoomClient.GetInstance().AddMessageListener(new Action<Message>(this.OnMessage));
        RoomClient.GetInstance().AddRoomCallbacks(new Action<string>(this.OnRoomPlayerChanged), new Action<string>(this.OnRoomPlayerChanged));
        this.RequestFriendList(connection);
    }

    internal void UnsubscribeMessages(RoomConnection connection)
    {
        this.isInviting = false;
        // Fresh delegates still remove the earlier ones, because delegate equality compares target
        // and method.
        RoomClient.GetInstance().RemoveMessageListener(new Action<Message>(this.OnMessage));
        RoomClient.GetInstance().RemoveRoomCallbacks(new Action<string>(this.OnRoomPlayerChanged), new Action<string>(this.OnRoomPlayerChanged));
    }

    /// <summary>
    /// Returns lsa() of the first case-insensitive match, or false if the name is not in the list.
    /// Later duplicates are not checked.
    /// </summary>
    internal bool HasAcceptedInvite(string friendName)
    {
        string username = ResourceStrings.DecodeString(-1506112608) + friendName;
        for (int i = 0; i < this.friendList.khp.Count; i++) {
            if (string.Compare(this.friendList.khp[i].lrz(), username, true)==0) {
                if (this.friendList.khp[i].lsa()) {
                    return true;
                }
                return false;
            }
        }
        return false;
    }

    private void OnMessage(Message msg)
    {
        string type = msg.Type;
        // Each branch returns, so a message is handled by at most one branch. Null or unmatched
        // types are ignored.
        if (type != null) {
            if (type == (ResourceStrings.DecodeString(-1506101623))) {
                this.isInviting = false;
                String playerName = msg.GetString(0u);
                this.OnInviteSent(playerName);
                // SendInviteNotice uses the same message type as the next branch, so an instance
                // receiving it records the sender as InvitePending.
                this.SendInviteNotice(playerName);
                return;
            }

            if (type == (ResourceStrings.DecodeString(-1506101406))) {
                String playerName = msg.GetString(0u);
                this.OnInviteReceived(playerName);
                return;
            }

            if (type == (ResourceStrings.DecodeString(-1506101416))) {
                String playerName = msg.GetString(0u);
                this.RemoveFriend(playerName);
                // The removed notice uses the type of the next branch, which removes without
                // replying, so the exchange stops after one notice.
                this.SendRemovedNotice(playerName);
                this.NotifyFriendUpdated(playerName);
                this.friendsChanged();
                return;
            }

            if (type == (ResourceStrings.DecodeString(-1506101454))) {
                String playerName = msg.GetString(0u);
                this.RemoveFriend(playerName);
                this.NotifyFriendUpdated(playerName);
                this.friendsChanged();
                return;
            }

            if (type == (ResourceStrings.DecodeString(-1506101458))) {
                this.isInviting = false;
                int code = msg.GetInt(0u);
                this.ShowError(code);
                return;
            }

            if (type == (ResourceStrings.DecodeString(-1506101474))) {
                String playerName = msg.GetString(0u);
                this.OnInviteAccepted(playerName);
                // The accept notice uses the type of the branch below, which records the
                // acceptance without sending another notice.
                this.SendAcceptNotice(playerName);
                this.friendsChanged();
                this.NotifyFriendUpdated(playerName);
                return;
            }

            if (type == (ResourceStrings.DecodeString(-1506101257))) {
                String playerName = msg.GetString(0u);
                this.OnInviteAccepted(playerName);
                this.friendsChanged();
                this.NotifyFriendUpdated(playerName);
                return;
            }

            if (type == (ResourceStrings.DecodeString(-1506105148))) {
                // Field 0 is the display name and field 1 the player key, the reverse of
                // RegisterFriendName's parameter order.
                string displayName = msg.GetString(0u);
                string playerName = msg.GetString(1u);
                this.RegisterFriendName(playerName, displayName);
            }
        }
    }

    private void OnRoomPlayerChanged(string playerName)
    {
        // On each room callback for a name, lsc re-attaches OnFriendListChanged to every
        // case-insensitive match.
        for (int i = 0; i < this.friendList.khp.Count; i++) {
            if (string.Compare(this.friendList.khp[i].lrz(), playerName, true)==0) {
                this.friendList.khp[i].lsc(this.OnFriendListChanged);
            }
        }
    }

    private void RequestFriendList(RoomConnection connection)
    {
        // Opens a separate session, registers a handler for the list reply type, then sends a
        // request carrying the local key and a fresh GUID. Exceptions and send errors go to empty
        // handlers, so a request that gets no reply leaves the current list as it is.
        ServerConnector.GetInstance().ConnectSession(
        delegate(RoomConnection2 a){
            try {
                string guid = Guid.NewGuid().ToString();
                Message request = Message.Create(ResourceStrings.DecodeString(-1506101333), new object[] {
                    FriendInviteService.GetLocalPlayerKey(),
                    guid
                });
                a.AddMessageHandler(new[] {
                    ResourceStrings.DecodeString(-1506101333)
                }, 
                delegate(object o, Message b){
                    this.OnFriendListReceived(b);
                }
                );
                a.Send(request, 
                delegate(Exception ex){
                }
                );
            } catch (Exception) {
            }
        }
        , 
        delegate(Exception a, bool b){
        }
        );
    }

    private void OnFriendListReceived(Message msg)
    {
        aad list = new aad(msg);
        this.SetFriendList(list);
    }

    private void RegisterFriendName(string playerName, string displayName)
    {
        FriendInviteService.FriendNames[playerName] = displayName;
        this.FriendStore.gwn(playerName, displayName, true);
        Print.Log(ResourceStrings.DecodeString(-1506101268) + displayName + ResourceStrings.DecodeString(-1506101298) + playerName);
    }

    private void OnInviteSent(string playerName)
    {
        Print.Log(ResourceStrings.DecodeString(-1506101327));
        aec friend = new aec(playerName, PresenceState.InviteSent);
        this.AddOrUpdateFriend(friend);
    }

    private void OnInviteReceived(string playerName)
    {
        aec friend = new aec(playerName, PresenceState.InvitePending);
        this.AddOrUpdateFriend(friend);
        this.inviteAdded(playerName);
    }

    private void RemoveFriend(string playerName)
    {
        this.FriendStore.gwo(playerName);
        for (int i = 0; i < this.friendList.khp.Count; i++) {
            if (string.Compare(this.friendList.khp[i].lrz(), playerName, true)==0) {
                this.friendList.khp.RemoveAt(i);
                this.UpdateLayout();
                return;
            }
        }
    }

    private void ShowError(int code)
    {
        ErrorCode errorCode = (ErrorCode)code;
        this.layout.rgj(errorCode, this.statusMessages[errorCode]);
    }

    private void OnInviteAccepted(string playerName)
    {
        aec friend = new aec(playerName, PresenceState.Accepted);
        this.AddOrUpdateFriend(friend);
    }

    private void SetFriendList(aad list)
    {
        // The list is replaced first so the pending-invite notices, layout update and pruning all
        // see it; OnFriendListChanged is then attached to each friend.
        this.friendList = list;
        this.NotifyPendingInvites();
        this.OnFriendListChanged();
        this.SubscribeToFriends();
    }

    private void OnFriendListChanged()
    {
        this.UpdateLayout();
        this.PruneFriendNames();
        this.listRefreshed();
    }

    private void SubscribeToFriends()
    {
        for (int i = 0; i < this.friendList.khp.Count; i++) {
            this.friendList.khp[i].lsc(this.OnFriendListChanged);
        }
    }

    private void AddOrUpdateFriend(aec friend)
    {
        // Replaces the first entry whose lrz() matches case-insensitively, otherwise appends. In
        // both cases the layout refresh happens before lsc attaches the listener.
        for (int i = 0; i < this.friendList.khp.Count; i++) {
            if (string.Compare(this.friendList.khp[i].lrz(), friend.lrz(), true)==0) {
                this.friendList.khp[i] = friend;
                this.OnFriendListChanged();
                friend.lsc(this.OnFriendListChanged);
                return;
            }
        }
        this.friendList.khp.Add(friend);
        this.OnFriendListChanged();
        friend.lsc(this.OnFriendListChanged);
    }

    private void PruneFriendNames()
    {
        List<string> list = new List<string>();
        // Keys are collected first, because removing from FriendNames while enumerating its Keys
        // throws InvalidOperationException.
        foreach (string b in FriendNames.Keys) {
            aec friend = this.friendList.khp.Find(f => string.Compare(f.lrz(), b, true)==0);
            // A name is kept only if its friend exists, lsa() is true and lsb() is Accepted. Every
            // other name is also passed to FriendStore.gwo.
            if (friend == null || !friend.lsa() || friend.lsb()!= PresenceState.Accepted) {
                list.Add(b);
            }
        }
        foreach (string str2 in list) {
            this.FriendStore.gwo(str2);
            FriendNames.Remove(str2);
        }
    }

    private int CountPendingInvites()
    {
        int num = 0;
        foreach (aec friend in this.friendList.khp) {
            if (friend.lsb()== PresenceState.InvitePending) {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// Raises inviteAdded once per InvitePending friend, so a freshly loaded list replays its
    /// pending invites to listeners.
    /// </summary>
    private void NotifyPendingInvites()
    {
        foreach (aec friend in this.friendList.khp) {
            if (friend.lsb()== PresenceState.InvitePending) {
                this.inviteAdded(friend.lrz());
            }
        }
    }

    private void NotifyFriendUpdated(string playerName)
    {
        this.friendUpdated(playerName);
    }

    private void RefreshForFriend(string playerName)
    {
        this.Refresh();
    }

    private void Refresh()
    {
        this.UpdateLayout();
    }

    private void UpdateLayout()
    {
        // Does nothing while no layout is bound; changes made before BindLayout appear when
        // BindLayout pushes the list.
        if (this.layout != null) {
            this.layout.rgg(this.friendList);
        }
    }

    private static string GetLocalPlayerKey()
    {
        return ResourceStrings.DecodeString(-1506112608) + ServerConnector.GetInstance().GetUserId();
    }

    public static bool IsLocalPlayer(string a)
    {
        // Compares case-insensitively against the prefixed id of the local user.
        string b = FriendInviteService.GetLocalPlayerKey();
        return (string.Compare(a, b, true)==0);
    }

    internal static string StripKeyPrefix(string key)
    {
        string text = ResourceStrings.DecodeString(-1506112608);
        // Only a leading prefix is removed, using culture-sensitive, case-sensitive StartsWith;
        // other keys come back unchanged.
        if (key.StartsWith(text)) {
            return key.Substring(text.Length);
        }
        return key;
    }

    private void SendFriendEvent(string eventType, string sender, string recipient)
    {
        Message eventMessage = MessageFactory.CreateMessage(eventType, sender, recipient);
        // The callback given to SendMessage only logs through Debug.LogError.
        RoomClient.GetInstance().SendMessage(eventMessage, 
        delegate(){
            Debug.LogError(ResourceStrings.DecodeString(-1506101370));
        }
        );
    }

    private void SendInviteNotice(string playerName)
    {
        // Each notice carries only the current room id and goes straight to the named player.
        Message msg = Message.Create(ResourceStrings.DecodeString(-1506101406), new object[] {
        });
        msg.Add(RoomClient.GetInstance().GetCurrentRoomId());
        RoomClient.GetInstance().Send(playerName, msg);
    }

    private void SendAcceptNotice(string playerName)
    {
        Message msg = Message.Create(ResourceStrings.DecodeString(-1506101257), new object[] {
        });
        msg.Add(RoomClient.GetInstance().GetCurrentRoomId());
        RoomClient.GetInstance().Send(playerName, msg);
    }

    private void SendRemovedNotice(string playerName)
    {
        Message msg = Message.Create(ResourceStrings.DecodeString(-1506101454), new object[] {
        });
        msg.Add(RoomClient.GetInstance().GetCurrentRoomId());
        RoomClient.GetInstance().Send(playerName, msg);
    }

    public void OnDependenciesInjected()
    {
        // OnLifecycleEvent, registered through dfu here and removed through dfv on destruction,
        // re-attaches OnFriendListChanged to every friend.
        this.Lifecycle.dfu(this.OnLifecycleEvent);
    }

    public void OnFrameworkDestroyed()
    {
        // The null check lets destruction run even if Lifecycle was never injected.
        if (this.Lifecycle != null) {
            this.Lifecycle.dfv(this.OnLifecycleEvent);
        }
    }

    private void OnLifecycleEvent()
    {
        this.SubscribeToFriends();
    }
}
