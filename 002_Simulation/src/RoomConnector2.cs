/*
 * Keeps a single, lazily created connection to a multiplayer room and coordinates joining it.
 * Every join first runs through ServerConnector.RunWithClient, then a coroutine waits while
 * isConnecting is set. If a connected room already exists it is reused; otherwise the join goes
 * through a tier room request (Automatic) or the available-room list (FromList). The isConnecting
 * flag is the shared lock across joins, retries and ScheduleDisconnect, and it is cleared on
 * success, on the error paths, on maintenance and on disconnect. OnDisconnected, attached to each
 * assigned connection, drops the stored connection so the next join starts over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;
using Object = System.Object;

internal sealed class RoomConnector2
{
    #region Singleton

    private static RoomConnector2 instance;

    /// <summary>
    /// Creates the instance on first use; later calls return the same object.
    /// </summary>
    public static RoomConnector2 GetInstance()
    {
        if (instance == null) CreateInstance();
        return instance;
    }

    private static void CreateInstance()
    {
        // Create a new if none exists.
        instance = new RoomConnector2();
    }

    #endregion

    private PlayerIOClient.Connection connection;
    private bool isConnecting;
    private string roomId = string.Empty;

    #region Public API

    public bool IsConnected()
    {
        bool expected = true;
        return connection != null && connection.Connected == expected;
    }

    public string GetRoomId()
    {
        return roomId;
    }

    /// <summary>
    /// Both public joins go through Join; this one uses Automatic mode, whose failed joins may be
    /// retried after a delay, and passes no onFinished callback.
    /// </summary>
    public void JoinRoom(Dictionary<string, string> options, RoomJoinService joinService, Action<RoomConnection> onJoined, Action<Exception, bool> onError)
    {
        Join(options, joinService, onJoined, onError, JoinMode.Automatic, null);
    }

    public void JoinRoomWithCallback(Dictionary<string, string> options, RoomJoinService joinService, Action<RoomConnection> onJoined, Action<Exception, bool> onError, Action onFinished)
    {
        Join(options, joinService, onJoined, onError, JoinMode.FromList, onFinished);
    }

    public void ListRooms(Action<RoomInfo[]> onRooms)
    {
        ServerConnector.GetInstance().RunWithClient(delegate(PlayerIOClient.Client client)
        {
            Multiplayer multiplayer = client.Multiplayer;
            string roomType = ResourceStrings.DecodeString(-1506147210);
            // Limit and offset are both 0 for this listing; the error callback is empty, so on
            // failure onRooms is not called.
            int resultLimit = 0;
            int resultOffset = 0;
            multiplayer.ListRooms(roomType, null, resultLimit, resultOffset, delegate(RoomInfo[] rooms)
            {
                onRooms(rooms);
            }, delegate(PlayerIOError error)
            {
            });
        });
    }

    public void RequestRoomId(RoomJoinService joinService, uint version, Action<string> onSuccess, Action<string> onFailure)
    {
        ServerConnector connector = ServerConnector.GetInstance();
        // Supplies only the client, version and room type; the lookup and its callbacks belong to
        // FindRoomIdWithRetry.
        connector.RunWithClient(delegate(PlayerIOClient.Client client) { joinService.FindRoomIdWithRetry(client, version, ResourceStrings.DecodeString(-1506147210), onSuccess, onFailure); });
    }

    #endregion

    #region Private Methods

    private void Join(Dictionary<string, string> options, RoomJoinService joinService, Action<RoomConnection> onJoined, Action<Exception, bool> onError, JoinMode mode, Action onFinished)
    {
        ServerConnector.GetInstance().RunWithClient(delegate(PlayerIOClient.Client client)
        {
            // Joins queue here, checking once per frame, until isConnecting clears.
            TaskRunner.Instance.Run(WaitWhileConnecting(delegate
            {
                if (!IsConnected())
                {
                    // Set at once, so a join waiting behind this one holds until this join ends
                    // rather than starting before this one has a room id.
                    isConnecting = true;
                    if (mode == JoinMode.Automatic)
                        JoinForTier(client, mode, joinService, options, onJoined, delegate(Exception error)
                        {
                            // Errors from this path always pass true as the second onError
                            // argument.
                            onError(error, true);
                        });
                    else
                        JoinFromRoomList(client, mode, joinService, options, onJoined, delegate(Exception error)
                        {
                            onError(error, true);
                        }, delegate { isConnecting = false; onFinished(); });
                }
                else
                {
                    // Reuses the live connection without joining again, wrapped with the current
                    // client.
                    onJoined(new RoomConnection(connection, client));
                }
            }));
        });
    }

    private void JoinFromRoomList(PlayerIOClient.Client client, JoinMode mode, RoomJoinService joinService, Dictionary<string, string> options, Action<RoomConnection> onJoined, Action<Exception> onError, Action onFinished)
    {
        if (options == null)
            options = new Dictionary<string, string>();

        // When options are supplied, the caller's own dictionary gains this entry.
        options[ResourceStrings.DecodeString(-1506139378)] = ResourceStrings.DecodeString(-1506099465);

        // Each id the listing hands back is joined through JoinRoomById with the same options and
        // callbacks.
        joinService.ListAvailableRooms(client, ResourceStrings.DecodeString(-1506147210), delegate(string id)
        {
            JoinRoomById(id, mode, joinService, ResourceStrings.DecodeString(-1506147210), client, options, onJoined, onError);
            return;
        }, onFinished);
    }

    private void JoinForTier(PlayerIOClient.Client client, JoinMode mode, RoomJoinService joinService, Dictionary<string, string> options, Action<RoomConnection> onJoined, Action<Exception> onError)
    {
        if (options == null)
            options = new Dictionary<string, string>();

        options[ResourceStrings.DecodeString(-1506139137)] = ResourceStrings.DecodeString(-1506099465);

        // The room id comes from the tier request; the option key set above differs from the one
        // used in list mode.
        joinService.RequestRoomForTier(client, ResourceStrings.DecodeString(-1506147210), delegate(string id)
        {
            JoinRoomById(id, mode, joinService, ResourceStrings.DecodeString(-1506147210), client, options, onJoined, onError);
            return;
        });
    }

    private void AssignConnection(PlayerIOClient.Client client, Action<RoomConnection> onJoined, PlayerIOClient.Connection newConnection)
    {
        Print.Log(ResourceStrings.DecodeString(-1506139168));
        connection = newConnection;
        // Subscribes before notifying, so a disconnect during onJoined still clears the stored
        // connection.
        newConnection.AddOnDisconnect(OnDisconnected);

        onJoined(new RoomConnection(newConnection, client));
    }

    /// <summary>
    /// Only clears isConnecting while a maintenance notice has been received, so no join starts
    /// during maintenance.
    /// </summary>
    private void JoinRoomById(string id, JoinMode mode, RoomJoinService joinService, string roomType, PlayerIOClient.Client client, Dictionary<string, string> options, Action<RoomConnection> onJoined, Action<Exception> onError)
    {
        if (MaintenanceNotifier.GetInstance().IsReceived()) { isConnecting = false; return; }

        isConnecting = true;
        client.Multiplayer.JoinRoom(id, options,
            delegate(PlayerIOClient.Connection joined)
            {
                // Detaches the handler from the previous connection before it is replaced, so a
                // later disconnect of the old room cannot null out the new one.
                if (connection != null) connection.OnDisconnect -= OnDisconnected;

                // A join that returns unconnected is treated as an error, and ReportError clears
                // isConnecting later on the main thread.
                if (!joined.Connected)
                {
                    ReportError(onError, new Exception(ResourceStrings.DecodeString(-1506138971)), id, client);
                    return;
                }

                MaintenanceNotifier.GetInstance().RegisterConnection(joined);
                roomId = id;
                AssignConnection(client, onJoined, joined);
                isConnecting = false;
            },
            delegate(PlayerIOError error)
            {
                UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506139340) + error.Message + ResourceStrings.DecodeString(-1506139323));

                // Automatic mode keeps isConnecting set through the retry, which requests a new
                // room for the tier rather than reusing this id.
                if (mode == JoinMode.Automatic)
                    TaskRunner.Instance.Run(RetryAfterDelay(10f, joinService, id, roomType, client, options, onJoined, onError));
                else
                {
                    onError(error);
                    isConnecting = false;
                }
            });
    }

    private void CreateJoinRoom(string id, JoinMode mode, RoomJoinService joinService, string roomType, PlayerIOClient.Client client, Dictionary<string, string> options, Action<RoomConnection> onJoined, Action<Exception> onError)
    {
        // Unlike JoinRoomById, a maintenance notice here returns without touching isConnecting.
        if (MaintenanceNotifier.GetInstance().IsReceived()) return;

        isConnecting = true;

        // The created room gets one room-data entry, with the same value used for the join
        // options.
        var roomData = new Dictionary<string, string>();
        roomData[ResourceStrings.DecodeString(-1506146334)] = ResourceStrings.DecodeString(-1506099465);

        client.Multiplayer.CreateJoinRoom(id, roomType, true, roomData, options,
            delegate(PlayerIOClient.Connection joined)
            {
                if (connection != null) connection.OnDisconnect -= OnDisconnected;

                if (!joined.Connected)
                {
                    ReportError(onError, new Exception(ResourceStrings.DecodeString(-1506138971)), id, client);
                    return;
                }

                MaintenanceNotifier.GetInstance().RegisterConnection(joined);
                roomId = id;
                AssignConnection(client, onJoined, joined);
                isConnecting = false;
            },
            delegate(PlayerIOError error)
            {
                UnityEngine.Debug.LogError(ResourceStrings.DecodeString(-1506139290) + error.Message + ResourceStrings.DecodeString(-1506139323));
                if (mode == JoinMode.Automatic)
                    TaskRunner.Instance.Run(RetryAfterDelay(10f, joinService, id, roomType, client, options, onJoined, onError));
                else
                    onError(error);
            });
    }

    /// <summary>
    /// Counts the delay down by frame time, so it runs slower when frames are long; with retries
    /// disabled the coroutine clears isConnecting and ends.
    /// </summary>
    private IEnumerator RetryAfterDelay(float delay, RoomJoinService joinService, string id, string roomType, PlayerIOClient.Client client, Dictionary<string, string> options, Action<RoomConnection> onJoined, Action<Exception> onError)
    {
        if (ConfigFlags.RetryJoinEnabled)
        {
            while ((delay -= UnityEngine.Time.deltaTime) > 0f)
            {
                yield return null;
            }

            // The retried join is pushed to the main-thread caller; at 60 frames per second, a 10
            // second delay lasts about 600 frames.
            MainThreadCaller.Instance.PushAction(delegate
            {
                JoinForTier(client, JoinMode.Automatic, joinService, options, onJoined, onError);
            });
        }
        else
        {
            isConnecting = false;
        }
    }

    private void ReportError(Action<Exception> onError, Exception exception, string id, PlayerIOClient.Client client)
    {
        // Everything runs inside the pushed action, so onError and the isConnecting reset wait for
        // the main thread to run it.
        MainThreadCaller.Instance.PushAction(delegate
        {
            var details = new Dictionary<string, string>();
            // The error log entry records the room id and the exception text under two keys, along
            // with the user id from the client.
            details.Add(ResourceStrings.DecodeString(-1506138768), id);
            details.Add(ResourceStrings.DecodeString(-1506098118), exception.ToString());
            client.ErrorLog.WriteError(ResourceStrings.DecodeString(-1506138783), client.ConnectUserId, null, details);
            Print.Log(ResourceStrings.DecodeString(-1506139351) + exception.ToString());
            onError(exception);
            isConnecting = false;
        });
    }

    private void OnDisconnected(System.Object sender, string message)
    {
        // Clearing both fields lets the next Join build a new connection instead of reusing this
        // one.
        connection = null;
        isConnecting = false;
        Print.LogWarning(ResourceStrings.DecodeString(-1506139188) + message);
    }

    private IEnumerator WaitWhileConnecting(Action action)
    {
        while (isConnecting) yield return null;
        action();
    }

    #endregion

    #region Destruction

    public void ScheduleDisconnect()
    {
        TaskRunner.Instance.Run(DisconnectWhenIdle());
    }

    /// <summary>
    /// Waits for any join in flight to finish, so a connection it makes can be closed too.
    /// </summary>
    private IEnumerator DisconnectWhenIdle()
    {
        while (isConnecting) yield return null; // Wait until connection completes.

        if (connection != null) connection.Disconnect();
    }

    #endregion

    #region Helpers

    private PlayerIOClient.Client GetClient()
    {
        return ServerConnector.GetInstance().GetClient();
    }

    #endregion
}
