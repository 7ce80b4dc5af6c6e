/*
 * Keeps a local list of prefixed public ids for friends. Connect clears the list, opens a session
 * and, once connected, sends one request carrying the local user's id; the reply handler then
 * appends each id the reply carries. IsFriend and SetFriend read and edit that same list, using
 * the prefixed form of a username.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;

sealed class FriendListSync
{
    public void Connect()
    {
        ServerConnector.GetInstance().RunWithClient(playerIOClient =>
        {
            _privateMessagePreferences.Clear();

            ServerConnector connector = ServerConnector.GetInstance();
            Action<RoomConnection2> onConnected = OnConnected;

            connector.ConnectSession(onConnected, OnConnectFailed);
        });
    }

    public bool IsFriend(string username)
    {
        string secondDestinationPlayerPublicId = tryToGetPublicIdOf(username);

        foreach (string firstDestinationPlayerPublicId in _privateMessagePreferences)
        {
            if (firstDestinationPlayerPublicId == secondDestinationPlayerPublicId)
                return true;
        }

        return false;
    }

    public void SetFriend(string username, bool notify)
    {
        string playerPublicId = tryToGetPublicIdOf(username);

        if (notify)
        {
            if (!_privateMessagePreferences.Contains(playerPublicId))
                _privateMessagePreferences.Add(playerPublicId);
        }
        else
        {
            if (_privateMessagePreferences.Contains(playerPublicId))
                _privateMessagePreferences.Remove(playerPublicId);
        }
    }

    private string tryToGetPublicIdOf(string username)
    {
        // Every lookup and edit goes through this prefix, so a stored id matches only when it
        // carries the same prefix.
        return ResourceStrings.DecodeString(-1506112608) + username;
    }

    private void OnFriendListReceived(string requestId, Message message)
    {
        if (message.Type == ResourceStrings.DecodeString(-1506093773))
        {
            uint num = 0u;
            // The reply holds an int count at index 0, then that many strings; a count of 2 reads
            // strings at indexes 1 and 2.
            int count = message.GetInt(num++);
            for (int i = 0; i < count; i++)
            {
                string publicId = message.GetString(num++);
                // Ids are appended without a duplicate check.
                _privateMessagePreferences.Add(publicId);
            }
        }
    }

    private void OnConnected(RoomConnection2 connection)
    {
        // Any exception while building or sending the request is caught and dropped, which leaves
        // the list as Connect cleared it.
        try
        {
            string requestId = Guid.NewGuid().ToString();
            Message message = Message.Create(ResourceStrings.DecodeString(-1506093773), tryToGetPublicIdOf(ServerConnector.GetInstance().GetUserId()), requestId);
            connection.AddMessageHandler(new string[] { message.Type }, delegate(object sender, Message response)
            {
                OnFriendListReceived(requestId, response);
            });
            connection.Send(message, OnSendFailed);
        }
        catch (Exception)
        {
        }
    }

    private static void OnConnectFailed(Exception exception, bool retry)
    {
    }

    private static void OnSendFailed(Exception exception)
    {
    }

    private List<string> _privateMessagePreferences = new List<string>();
}
