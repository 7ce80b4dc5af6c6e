/*
 * Manages one chat room connection through SessionManager for a ChatController. Messages sent
 * before the connection exists are queued and flushed once it is created, and incoming messages
 * are passed to the chat controller. A disconnect or connection error triggers a new Connect about
 * one second later unless a maintenance notice has been received. On Disconnect, only a connector
 * that owns its connection removes its handlers and closes the session.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;
using System.Collections;

sealed class RoomConnector
{
    ChatController _chatController;
    ChatChannel _channel;
    string _roomName;
    string roomId;
    ConnectionWrapper conn;
    /// <summary>
    /// When false, Disconnect only cancels the chat callback and leaves the session open.
    /// </summary>
    bool _ownsConnection;

    /// <summary>
    /// Queued in send order and replayed in that order by FetchPendingMessages.
    /// </summary>
    List<PlayerIOClient.Message> _messagesSendWhileConnecting = new List<PlayerIOClient.Message>();

    public RoomConnector(ChatController chatController, ChatChannel channel, string roomName, string roomId, bool ownsConnection)
    {
        _chatController = chatController;
        _channel = channel;
        this.roomId = roomId;
        _roomName = roomName;
        _ownsConnection = ownsConnection;
    }

    public void Connect()
    {
        SessionManager.Instance().OpenSession(roomId, _channel, _roomName, OnConectionCreated, OnConnectionExceptionCallback);
    }

    public void Disconnect(bool callerWillFunction)
    {
        // The chat callback is cancelled whether or not this connector owns the connection.
        _chatController.CancelCallback(_channel, roomId, callerWillFunction);

        if(_ownsConnection == false)
            return;

        if(conn != null)
            conn.RemoveHandlers(MessageHandler, OnDisconnected);
        else
            Print.LogWarning(ResourceStrings.DecodeString(-1506110251));

        SessionManager.Instance().CloseSession(roomId);
    }

    void OnConectionCreated(ConnectionWrapper conn)
    {
        this.conn = conn;

        conn.AddMessageHandler(MessageHandler);
        conn.AddDisconnectHandler(OnDisconnected);
        _chatController.SetCallback(_channel, roomId);

        // Handlers and the chat callback are set before the queue is flushed.
        FetchPendingMessages();
    }

    public string GetRoomId()
    {
        return roomId;
    }

    void OnDisconnected(object sender, string reason)
    {
        Debug.LogError(ResourceStrings.DecodeString(-1506110295) + roomId + ResourceStrings.DecodeString(-1506110322));
        // When the connection is owned, Disconnect(true) removes handlers and closes the session
        // first; FailConnection then schedules a reconnect.
        Disconnect(true);
        FailConnection();
    }

    void OnConnectionExceptionCallback(Exception e)
    {
        Debug.LogError(ResourceStrings.DecodeString(-1506110295) + roomId + ResourceStrings.DecodeString(-1506110087) + e);
        FailConnection();
    }

    void MessageHandler(object sender, PlayerIOClient.Message e)
    {
        _chatController.ProcessRoomMessage(e);
    }

    public void Send(PlayerIOClient.Message msg)
    {
        // While there is no connected connection, messages go to the queue instead of being sent.
        if(conn != null && conn.IsConnected())
        {
            conn.Send(msg);
        }
        else
        {
            _messagesSendWhileConnecting.Add(msg);
        }
    }

    void FetchPendingMessages()
    {
        for(int i = 0; i < _messagesSendWhileConnecting.Count; i++)
        {
            conn.Send(_messagesSendWhileConnecting[i]);
        }

        _messagesSendWhileConnecting.Clear();
    }

    #region connection success/failure
    void FailConnection()
    {
        if(MaintenanceNotifier.GetInstance().IsReceived())
            return;

        // The log and the start of the reconnect run through MainThreadCaller, so Time.time is
        // read there and the one second counts from that moment.
        MainThreadCaller.Instance.PushAction(() =>
        {
            Debug.LogError(ResourceStrings.DecodeString(-1506110128) + roomId + ResourceStrings.DecodeString(-1506110133));
            TaskRunner.Instance.Run(ReconnectAfterDelay(1f, Time.time));
        });
    }

    IEnumerator ReconnectAfterDelay(float delay, float startTime)
    {
        // Waits one frame per iteration; with startTime 10.0 and delay 1 it calls Connect on the
        // first frame where Time.time reaches 11.0.
        while(Time.time - startTime < delay)
            yield return null;

        Connect();
    }
    #endregion connection success/failure
}
