/*
 * Keeps one shared PlayerIO room connection for the local user, plus on-demand connections to
 * other users' rooms. Each user's room id is a fixed prefix plus the lower-cased user id. Connect
 * creates or joins the local room, and JoinUserRoom reaches anyone else's room by the same rule.
 * Messages on the local room are first checked for join, reconnect and echo control types, then
 * handed to listeners or buffered until one is added. Failed connects and disconnects retry after
 * one second through TaskRunner coroutines, and no reconnect starts once MaintenanceNotifier has
 * received its notice.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Timers;
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using Svelto.DataStructures;

sealed internal class RoomClient
{
    private static RoomClient instance;

    /// <summary>
    /// Set while a create or join is in flight, so repeated Connect calls return early; every
    /// completion path clears it.
    /// </summary>
    private bool isConnecting = false;
    private Connection roomConnection = null;

    /// <summary>
    /// Empty until the first Connect reaches the client callback.
    /// </summary>
    private string connectUserId = string.Empty;
    /// <summary>
    /// Keyed by lower-cased user id; entries are replaced, never removed.
    /// </summary>
    private Dictionary<string, Connection> userConnections = new Dictionary<string, Connection>();
    
    private System.Action<string> onUserJoined;
    private System.Action<string> onUserFailed;
    private System.Action<PlayerIOClient.Message> onMessage;

    /// <summary>
    /// Messages that arrived while there was no listener. They are replayed to each new listener
    /// and cleared only when the last listener is removed.
    /// </summary>
    private FasterList<PlayerIOClient.Message> pendingMessages = new FasterList<PlayerIOClient.Message>();
    /// <summary>
    /// User ids with a JoinRoom in flight. GetUserConnection waits on these, so a second request
    /// for the same user waits instead of starting another join.
    /// </summary>
    private HashSet<string> pendingJoins = new HashSet<string>();

    private RoomClient()
    {
    }

    public static RoomClient GetInstance()
    {
        if(instance == null)
        {
            instance = new RoomClient();
        }

        return instance;
    }

    public void Connect()
    {
        // Skips when already connecting, when already connected, or after a maintenance notice.
        if(isConnecting == true || (roomConnection != null && roomConnection.Connected == true) || MaintenanceNotifier.GetInstance().IsReceived() == true)
        {
            return;
        }

        isConnecting = true;

        ServerConnector.GetInstance().RunWithClient(delegate(Client client)
        {
            this.connectUserId = client.ConnectUserId;

            Dictionary<string, string> options = new Dictionary<string,string>();
            options[ResourceStrings.DecodeString(-1506139514)] = this.connectUserId.ToLower();
            // For user "Abc" this yields "unsecuretestroom3abc", the same id JoinUserRoom builds
            // for that user.
            string testRoomId = "unsecuretestroom3" + this.connectUserId.ToLower();

            client.Multiplayer.CreateRoom(testRoomId, "multiplayerservice", true, options,
                delegate(string roomId2)
                {
                    JoinOwnRoom(client, testRoomId);
                },
                delegate(PlayerIOError error)
                {
                    // An existing room is joined as if it had just been created. Any other error
                    // clears the flag and retries after one second.
                    if(error.ErrorCode == ErrorCode.RoomAlreadyExists)
                    {
                        JoinOwnRoom(client, testRoomId);
                    }
                    else
                    {
                        isConnecting = false;

                        RetryConnect();
                    }
                }
            );
        });
    }

    private void JoinOwnRoom(Client client, string roomId)
    {
        client.Multiplayer.JoinRoom(roomId, null,
            delegate(PlayerIOClient.Connection connection)
            {
                isConnecting = false;

                OnConnected(connection);
            },
            delegate(PlayerIOError error)
            {
                isConnecting = false;

                RetryConnect();
            }
        );
    }

    public void Send(string userId, Message message)
    {
        SendToRoom(userId, message, null, null);
    }

    public void SendToRoom(string userId, Message message, System.Action fnSUCCESS, System.Action fnFAILED)
    {
        // A message to oneself is not sent. The own id is appended as an extra field and the
        // message is delivered locally as if received, and neither callback runs.
        if (userId.ToLower() == connectUserId.ToLower())
        {
            message.Add(connectUserId);
            OnMessageReceived(roomConnection, message);
            return;
        }

        GetUserConnection(userId,
            delegate(Connection conn)
            {
                conn.Send(message);
                if (fnSUCCESS != null)
                    fnSUCCESS();
            },
            delegate()
            {
                if (fnFAILED != null)
                    fnFAILED();
            }
        );
    }

    public void SendMessage(Message message, System.Action failedCB)
    {
        // Only a null connection counts as failure; a disconnected one is still passed to Send.
        if (roomConnection != null)
        {
            roomConnection.Send(message);
        }
        else if(failedCB != null)
        {
            failedCB();
        }
    }


    public void CheckRoomAvailable(string userId, System.Action<bool> fnCB)
    {
        // May join the user's room as a side effect, and reports false whenever no connection
        // results.
        GetUserConnection(userId,
            delegate(Connection conn)
            {
                fnCB(conn.Connected);
            },
            delegate()
            {
                fnCB(false);
            }
        );
    }

    public void CheckRoomOwner(string userId, System.Action<bool> fnCB)
    {
        ServerConnector.GetInstance().RunWithClient(delegate(Client client)
        {
            ServerConnector.GetInstance().ConnectSession(
            delegate(RoomConnection2 payVault)
            {
                try
                {
                    // Each query carries a fresh GUID. The handler is registered before sending so
                    // the reply is not missed, and the first boolean of the reply is the answer.
                    PlayerIOClient.Message message = PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506139643), Guid.NewGuid().ToString());
                    payVault.AddMessageHandler(new string[] { message.Type },
                        delegate(object o, PlayerIOClient.Message m)
                        {
                            bool isOwner = m.GetBoolean(0);

                            fnCB(isOwner);
                        }
                    );
                    // Send errors and any thrown exception report false through fnCB.
                    payVault.Send(message, delegate(System.Exception e){ fnCB(false); });
                }
                catch{ fnCB(false); }
            },
            delegate(System.Exception e, bool b){ fnCB(false); });
        });
    }

    public void AddMessageListener(System.Action<PlayerIOClient.Message> fnCB)
    {
        onMessage += fnCB;

        // Buffered messages are replayed to the new listener without being cleared, so every
        // listener added before the buffer is cleared sees them.
        if(pendingMessages.Count > 0)
        {
            for(int i=0; i<pendingMessages.Count; i++)
            {
                fnCB(pendingMessages[i]);
            }
        }
    }

    public void RemoveMessageListener(System.Action<PlayerIOClient.Message> fnCB)
    {
        if (onMessage != null)
        {
            // isEmpty records whether any listener existed before this removal; the buffer is
            // cleared only when this removal leaves none.
            Delegate[] fnChecks = onMessage.GetInvocationList();
            bool isEmpty = fnChecks.Length <= 0;

            onMessage -= fnCB;
            
            if (isEmpty == false)
            {
                if(onMessage == null || onMessage.GetInvocationList().Length <= 0)
                {
                    pendingMessages.Clear();
                }
            }
        }
        else
        {
            onMessage -= fnCB;
        }
    }

    public void AddRoomCallbacks(System.Action<string> fnOnJoined, System.Action<string> fnOnFailed)
    {
        if (fnOnJoined != null)
        {
            onUserJoined += fnOnJoined;
        }

        if (fnOnFailed != null)
        {
            onUserFailed += fnOnFailed;
        }
    }

    public void RemoveRoomCallbacks(System.Action<string> fnOnJoined, System.Action<string> fnOnFailed)
    {
        // Removing a null delegate leaves the invocation list unchanged.
        onUserJoined -= fnOnJoined;
        onUserFailed -= fnOnFailed;
    }

    private void GetUserConnection(string userId, System.Action<Connection> fnSUCCESS, System.Action fnFAILED)
    {
        // Lower-cased so that cache and pending-join keys match whatever casing the caller used.
        userId = userId.ToLower();
        TaskRunner.Instance.Run(WaitForPendingJoin(userId, 
            delegate()
            {
                // A cached connection is reused only while it reports Connected; otherwise the
                // room is joined again.
                if (userConnections.ContainsKey(userId) == true)
                {
                    Connection connection = userConnections[userId];
                    if (connection != null && connection.Connected == true)
                    {
                        fnSUCCESS(userConnections[userId]);
                        return;
                    }
                }

                this.JoinUserRoom(userId, fnSUCCESS, fnFAILED);
            }
        ));
    }

    private void JoinUserRoom(string userId, System.Action<Connection> fnSUCCESS, System.Action fnFAILED)
    {
        // Marked pending before the asynchronous join, so WaitForPendingJoin holds other requests
        // for this user until the join succeeds or fails.
        pendingJoins.Add(userId);

        ServerConnector.GetInstance().RunWithClient(delegate(Client client)
        {
            string roomId = "unsecuretestroom3" + userId;
            
            client.Multiplayer.JoinRoom(roomId, null,
                delegate(Connection connection)
                {
                    this.pendingJoins.Remove(userId);

                    // The replaced connection's disconnect handler is detached, so its later
                    // disconnect does not start a reconnect for this user.
                    if (userConnections.ContainsKey(userId) == true && userConnections[userId] != null)
                    {
                        userConnections[userId].OnDisconnect -= OnUserConnectionDisconnected;
                    }

                    userConnections[userId] = connection;
                    connection.OnDisconnect += OnUserConnectionDisconnected;
                    if (connection != null && connection.Connected == true)
                    {
                        fnSUCCESS(connection);
                    }
                    else
                    {
                        fnFAILED();
                    }
                },
                delegate(PlayerIOError error)
                {
                    this.pendingJoins.Remove(userId);

                    fnFAILED();
                });
        });
    }

    private IEnumerator WaitForPendingJoin(string userId, System.Action fnCB)
    {
        // Checks again on each yield while a join for this user is pending.
        while (pendingJoins.Contains(userId) == true)
        {
            yield return null;
        }

        fnCB();
    }

    private void OnConnected(PlayerIOClient.Connection connection)
    {
        // After a maintenance notice, the new connection is not adopted.
        if (MaintenanceNotifier.GetInstance().IsReceived() == true)
            return;

        roomConnection = connection;
        roomConnection.OnMessage += OnMessageReceived;
        roomConnection.OnDisconnect += OnRoomDisconnected;
    }

    private void OnMessageReceived(object sender, Message message)
    {
        // Control messages are inspected even when they are also passed to listeners.
        HandleJoinRoomMessage(message);

        if (onMessage != null)
        {
            Delegate[] fnChecks = onMessage.GetInvocationList();

            if (fnChecks.Length > 0)
            {
                onMessage(message);
                return;
            }
        }

        // With no listener, the message waits in pendingMessages for AddMessageListener.
        pendingMessages.Add(message);
    }

    private void HandleJoinRoomMessage(PlayerIOClient.Message message)
    {
        string msgType = message.Type;
        if (msgType == ResourceStrings.DecodeString(-1506139422))
        {
            // For join and reconnect messages, the first string field carries the user id.
            OnUserJoinedMessage(message.GetString(0));
        }
        else if (msgType == ResourceStrings.DecodeString(-1506139425))
        {
            OnUserReconnectMessage(message.GetString(0));
        }
        else if (msgType == ResourceStrings.DecodeString(-1506139445))
        {
            OnEchoMessage();
        }
    }

    private void OnUserJoinedMessage(string fromUserId)
    {
        // onUserJoined runs only after a working connection to the joiner's room exists.
        CheckRoomAvailable(fromUserId,
            delegate(bool isConnected)
            {
                if (isConnected == true && onUserJoined != null)
                {
                    onUserJoined(fromUserId);
                }
            }
        );

        return;
    }

    private void OnUserReconnectMessage(string fromUserId)
    {
        TaskRunner.Instance.Run(ReconnectToUser(fromUserId));
    }

    private void OnEchoMessage()
    {
        if(roomConnection != null)
        {
            // Answers an echo by sending a message of the same type on the local room.
            roomConnection.Send(ResourceStrings.DecodeString(-1506139445));
        }
    }

    private void OnRoomDisconnected(object sender, string message)
    {
        if (roomConnection != null)
        {
            // Handlers come off the dropped connection, but roomConnection itself stays until
            // OnConnected replaces it.
            roomConnection.OnDisconnect -= OnRoomDisconnected;
            roomConnection.OnMessage -= OnMessageReceived;
        }

        Debug.LogError(ResourceStrings.DecodeString(-1506139459) + message);

        RetryConnect();
    }

    private void OnUserConnectionDisconnected(object sender, string message)     //connection disconnected
    {
        Connection conn = sender as Connection;
        if (conn != null)
        {
            // Reverse lookup: finds the user id whose cached connection raised the disconnect, so
            // only cached connections are retried.
            if (userConnections.ContainsValue(conn))
            {
                string userid = null;
                foreach (KeyValuePair<string, Connection> pair in userConnections)
                {
                    if (pair.Value == conn)
                    {
                        userid = pair.Key;
                        break;
                    }
                }

                if (userid != null)
                {
                    TaskRunner.Instance.Run(ReconnectToUser(userid));
                }
            }
        }
    }

    private IEnumerator ReconnectToUser(string userId)
    {
        // Waits one second first, and gives up if a maintenance notice arrived meanwhile.
        yield return new WaitForSeconds(1);

        if (MaintenanceNotifier.GetInstance().IsReceived() == true)
            yield break;

        GetUserConnection(userId,
            delegate(Connection conn)
            {

            },
            delegate()
            {
                // Success needs no action because the connection is already cached by then; only
                // failure is reported.
                if (onUserFailed != null)
                {
                    onUserFailed(userId);
                }
            }
        );
    }

    private void RetryConnect()
    {
        RunDelayed(1f, Connect);
    }

    private void RunDelayed(float seconds, System.Action fnCB)
    {
        TaskRunner.Instance.Run(DelayRoutine(seconds, fnCB));
    }

    private IEnumerator DelayRoutine(float seconds, System.Action fnCB)
    {
        yield return new WaitForSeconds(seconds);
        fnCB();
    }

    public string GetCurrentRoomId()
    {
        // Returns the connect user id, from which the local room id is derived, not the room id
        // itself.
        return connectUserId;
    }
}
