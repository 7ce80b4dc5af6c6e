/*
 * Lazily created singleton with two jobs. GetRoomId asks the server how many players a room needs
 * and lists rooms of the Mothership room type. It picks the first room with matching room data and
 * space, or else builds an unused id, and caches the answer until ResetRoomId. OpenSession and
 * CloseSession keep one RoomSession per room id, so a repeated open reuses or waits on a running
 * connect. A session leaves the map on close, on a failed connect and on disconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using UnityEngine;

internal sealed class SessionManager
{
    private static Dictionary<ChatChannel, string> serverTypeToRoomType;
    private static SessionManager instance;

    /// <summary>
    /// Room id from the last lookup; null makes GetRoomId query the server again.
    /// </summary>
    private string cachedServerID;
    private Dictionary<string, RoomSession> serverIDToConnection = new Dictionary<string, RoomSession>();

    public SessionManager()
    {
    }

    static SessionManager()
    {
        Dictionary<ChatChannel, string> dictionary = new Dictionary<ChatChannel, string>();
        dictionary.Add(ChatChannel.Mothership, ResourceStrings.DecodeString(-1506138866));
        dictionary.Add(ChatChannel.Simulation, ResourceStrings.DecodeString(-1506138631));
        // Uses the same encoded value as Simulation, so both channels get one room type.
        dictionary.Add(ChatChannel.SimulationTeam, ResourceStrings.DecodeString(-1506138631));
        dictionary.Add(ChatChannel.Platoon, ResourceStrings.DecodeString(-1506138668));
        dictionary.Add(ChatChannel.Friend, ResourceStrings.DecodeString(-1506138686));
        serverTypeToRoomType = dictionary;
    }

    /// <summary>
    /// Created on first call; the same instance is returned after that.
    /// </summary>
    public static SessionManager Instance()
    {
        if (instance == null)
            CreateInstance();

        return instance;
    }

    private static void CreateInstance()
    {
        instance = new SessionManager();
    }

    internal void ResetRoomId()
    {
        cachedServerID = null;
    }

    internal void GetRoomId(string simulationIDPrefix, string serverString, PlayerIOClient.Callback<string> OnSuccess)
    {
        // A cached id is returned synchronously inside this call; otherwise OnSuccess runs later
        // from the server reply chain.
        if (cachedServerID == null)
        {
            ServerConnector.GetInstance().RunWithClient(delegate(Client client)
            {
                ServerConnector.GetInstance().ConnectSession(delegate(RoomConnection2 connection)
                {
                    try
                    {
                        // Each request carries a fresh GUID, and the handler is keyed by the
                        // request's type, so a reply of that type triggers the room listing.
                        PlayerIOClient.Message request = PlayerIOClient.Message.Create(ResourceStrings.DecodeString(-1506138896), new object[]
                        {
                            System.Guid.NewGuid().ToString()
                        });
                        connection.AddMessageHandler(new string[] { request.Type }, delegate(object o, PlayerIOClient.Message message)
                        {
                            // The reply's first int is the player count a room must stay below to
                            // count as having space.
                            int requiredPlayers = message.GetInt(0u);
                            client.Multiplayer.ListRooms(serverTypeToRoomType[ChatChannel.Mothership], null, 0, 0, delegate (RoomInfo[] roomInfo)
                            {
                                OnGetRoomList(simulationIDPrefix, serverString, roomInfo, requiredPlayers, OnSuccess);
                            }, delegate (PlayerIOClient.PlayerIOError error)
                            {
                                UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506138928) + error.ToString());
                            });
                        });
                        connection.Send(request, delegate (Exception ex)
                        {
                        });
                    }
                    catch
                    {
                    }
                }, delegate (Exception ex, bool bol)
                {
                });
            });
        }
        else
        {
            OnSuccess(cachedServerID);
        }
    }

    /// <summary>
    /// Falls back to a new id when no room has space, and caches whichever id is returned.
    /// </summary>
    private void OnGetRoomList(string simulationIDPrefix, string serverString, RoomInfo[] roomInfo, int requiredPlayers, PlayerIOClient.Callback<string> OnSuccess)
    {
        string text = FindRoomWithSpace(serverString, roomInfo, requiredPlayers);

        if (string.IsNullOrEmpty(text))
        {
            text = CreateNewRoomId(simulationIDPrefix, serverString, roomInfo);
        }

        cachedServerID = text;
        OnSuccess(text);
    }

    /// <summary>
    /// Returns the first room whose room data under the key matches serverString, whose id contains
    /// serverString, and which has fewer online users than requiredPlayers. For example, with
    /// requiredPlayers 10, rooms at 10 and 7 users give the second. Matching rooms whose id lacks
    /// serverString are logged and skipped, and an empty string is returned when none fits.
    /// </summary>
    private static string FindRoomWithSpace(string serverString, RoomInfo[] roomInfo, int requiredPlayers)
    {
        string freeRoomId = string.Empty;
        foreach (RoomInfo info in roomInfo)
        {
            if (info.RoomData[ResourceStrings.DecodeString(-1506138704)] == serverString)
            {
                if (!info.Id.Contains(serverString))
                {
                    ServerConnector.GetInstance().GetClient().ErrorLog.WriteError(ResourceStrings.DecodeString(-1506138707), info.Id, null, null);
                }
                else if (info.OnlineUsers < requiredPlayers)
                {
                    freeRoomId = info.Id;
                    break;
                }
            }
        }

        return freeRoomId;
    }

    /// <summary>
    /// Tries suffixes 0, 1, 2 and so on after the prefix, separator and serverString until no
    /// listed room has that id. If ids ending in 0 and 1 exist, the one ending in 2 is returned.
    /// The loop ends because roomInfo is finite.
    /// </summary>
    private string CreateNewRoomId(string simulationIDPrefix, string serverString, RoomInfo[] roomInfo)
    {
        string proposedRoomId = string.Empty;
        int num = 0;
        bool idFound;
        do
        {
            idFound = false;
            proposedRoomId = simulationIDPrefix + ResourceStrings.DecodeString(-1506113411) + serverString + ResourceStrings.DecodeString(-1506113411) + num.ToString();
            foreach (RoomInfo info in roomInfo)
            {
                if (info.Id == proposedRoomId)
                    idFound = true;
            }
            num++;
        }
        while (idFound);

        return proposedRoomId;
    }

    /// <summary>
    /// Uses the same key that FindRoomWithSpace reads, so rooms created by RoomSession carry
    /// serverString where the lookup expects it.
    /// </summary>
    private static Dictionary<string, string> GetRoomData(string serverString)
    {
        return new Dictionary<string, string> { { ResourceStrings.DecodeString(-1506138704), serverString } };
    }

    internal void OpenSession(string id, ChatChannel gameServer, string serverString, Action<ConnectionWrapper> onConnected, Action<Exception> onError)
    {
        RoomSession simulationConnection = this.GetConnection(id);
        if (simulationConnection == null)
        {
            Print.Log(ResourceStrings.DecodeString(-1506138751) + id + ResourceStrings.DecodeString(-1506112813));
            simulationConnection = new RoomSession(id, gameServer, serverString);
            // Added to the map before connecting, so another OpenSession for this id during the
            // connect waits through GetOrWaitConnection instead of creating a second session.
            serverIDToConnection.Add(id, simulationConnection);
            simulationConnection.Connect(onConnected, delegate(Exception e)
            {
                // A failed connect drops the session from the map first, so the next OpenSession
                // starts a new one.
                this.ClearConnection(simulationConnection);
                onError(e);
            });
        }
        else
        {
            simulationConnection.GetOrWaitConnection(onConnected, onError);
        }
    }

    internal void CloseSession(string id)
    {
        RoomSession connection = this.GetConnection(id);
        if (connection != null)
        {
            Print.Log(ResourceStrings.DecodeString(-1506139548) + id + ResourceStrings.DecodeString(-1506112813));
            // Removed from the map before Close, so a new OpenSession for this id builds a fresh
            // session while this one shuts down.
            this.ClearConnection(connection);
            connection.Close();
        }
        else
        {
            Debug.LogError(ResourceStrings.DecodeString(-1506139578) + id + ResourceStrings.DecodeString(-1506139591));
        }
    }

    private RoomSession GetConnection(string id)
    {
        if (serverIDToConnection.ContainsKey(id))
            return serverIDToConnection[id];

        return null;
    }

    private void ClearConnection(RoomSession session)
    {
        serverIDToConnection.Remove(session.RoomId);
    }

    /// <summary>
    /// Wraps one room connection. isConnecting marks a connect still in flight, and isClosing marks
    /// a Close waiting on it. WaitForConnection polls isConnecting, so Close and
    /// GetOrWaitConnection act only once a connect has finished.
    /// </summary>
    private sealed class RoomSession
    {
        public string RoomId;
        private ChatChannel serverType;
        private bool isConnecting;
        private bool isClosing;
        private Connection connection;
        private Dictionary<string, string> roomData = new Dictionary<string, string>();

        public RoomSession(string roomId, ChatChannel serverType, string serverString)
        {
            RoomId = roomId;
            this.serverType = serverType;
            roomData = GetRoomData(serverString);
            isConnecting = false;
            isClosing = false;
        }

        public void Connect(Action<ConnectionWrapper> onSuccess, Action<Exception> onError)
        {
            ServerConnector.GetInstance().RunWithClient(delegate(Client client)
            {
                // When MaintenanceNotifier.IsReceived is true, the attempt stops here with no
                // callback and isConnecting still false, so waiters go on at once.
                if (MaintenanceNotifier.GetInstance().IsReceived())
                    return;

                isConnecting = true;
                client.Multiplayer.CreateJoinRoom(RoomId, serverTypeToRoomType[serverType], true, roomData, null, delegate(Connection newConnection)
                {
                    // Any earlier connection's disconnect handler is detached before a new one is
                    // attached.
                    if (connection != null)
                        connection.OnDisconnect -= OnDisconnected;

                    if (!newConnection.Connected)
                    {
                        ReportFailure(onError, new Exception(ResourceStrings.DecodeString(-1506138971)), RoomId, client);
                        return;
                    }

                    MaintenanceNotifier.GetInstance().RegisterConnection(newConnection);

                    // If Close ran while connecting, the new connection is dropped at once and
                    // isClosing is reset, so onSuccess never runs.
                    if (!isClosing)
                    {
                        connection = newConnection;
                        newConnection.AddOnDisconnect(OnDisconnected);
                        onSuccess(new ConnectionWrapper(newConnection));
                    }
                    else
                    {
                        isClosing = false;
                        newConnection.Disconnect();
                    }

                    isConnecting = false;
                }, delegate(PlayerIOError error)
                {
                    ReportFailure(onError, error, RoomId, client);
                });
            });
        }

        /// <summary>
        /// Runs on the main thread through MainThreadCaller. isConnecting is only reset there, so
        /// waiters keep polling until the error has been logged and passed to onError.
        /// </summary>
        private void ReportFailure(Action<Exception> onError, Exception exception, string roomId, Client client)
        {
            MainThreadCaller.Instance.PushAction(delegate
            {
                Dictionary<string, string> details = new Dictionary<string, string>();
                details.Add(ResourceStrings.DecodeString(-1506138768), roomId);
                details.Add(ResourceStrings.DecodeString(-1506098118), exception.ToString());
                client.ErrorLog.WriteError(ResourceStrings.DecodeString(-1506138783), client.ConnectUserId, null, details);
                Print.Log(exception.ToString());
                onError(exception);
                isConnecting = false;
            });
        }

        /// <summary>
        /// Called on disconnect; resets state and removes this session from the singleton's map, so
        /// the next OpenSession reconnects.
        /// </summary>
        private void OnDisconnected(object sender, string reason)
        {
            connection = null;
            isConnecting = false;
            isClosing = false;
            SessionManager.Instance().ClearConnection(this);
            Print.LogWarning(ResourceStrings.DecodeString(-1506138848) + reason);
        }

        public void Close()
        {
            // isClosing makes repeat calls start only one waiter, which disconnects once any
            // running connect has finished.
            if (!isClosing)
            {
                isClosing = true;
                TaskRunner.Instance.Run(WaitForConnection(DisconnectIfClosing));
            }
        }

        public void GetOrWaitConnection(Action<ConnectionWrapper> onSuccess, Action<Exception> onError)
        {
            TaskRunner.Instance.Run(WaitForConnection(delegate
            {
                // While closing, neither callback runs.
                if (!isClosing)
                {
                    if (IsConnected())
                        onSuccess(new ConnectionWrapper(connection));
                    else
                        onError(new Exception(ResourceStrings.DecodeString(-1506138801)));
                }
            }));
        }

        public bool IsConnected()
        {
            return connection != null && connection.Connected;
        }

        /// <summary>
        /// Yields once per step while a connect is in flight, then calls onReady; with no connect
        /// running, onReady is called on the first step.
        /// </summary>
        private IEnumerator WaitForConnection(Action onReady)
        {
            while (isConnecting)
                yield return null;

            onReady();
        }

        private void DisconnectIfClosing()
        {
            if (isClosing && IsConnected())
                connection.Disconnect();
        }
    }
}
