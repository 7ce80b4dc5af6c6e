/*
 * Keeps one shared PlayerIO client and room connection. Authenticate or ConnectWithAuth stores the
 * client, and later requests wait for it in coroutines run by TaskRunner. ConnectSession waits for
 * a client, then for any room join in progress to end, then either reuses a live connection or
 * joins a per-user room with retries. isConnecting holds session requests back during a join;
 * OnDisconnected drops the connection so the next request joins again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

internal sealed class ServerConnector
{
	private string userId;

	private static ServerConnector instance;

	private PlayerIOClient.Connection connection;

	private bool isConnecting;

	/// <summary>
	/// Starts as a built-in game id. The constructor may replace it from the command line or the
	/// XML config, and HasDefaultGameId compares against the same built-in value.
	/// </summary>
	private string gameId = ResourceStrings.DecodeString(-1506140108);

	private PlayerIOClient.Client client;

	/// <summary>
	/// Takes the argument after the first one that matches a set flag as the game id. If that flag
	/// is the last argument, nothing is taken and the XML config is still skipped. Without the
	/// flag, the config value is used when a save file exists.
	/// </summary>
	private ServerConnector()
	{
		bool flag = false;
		string[] commandLineArgs = Environment.GetCommandLineArgs();
		for (int i = 0; i < commandLineArgs.Length; i++)
		{
			if (flag)
			{
				Print.Log(ResourceStrings.DecodeString(-1506140130) + commandLineArgs[i]);
				gameId = commandLineArgs[i];
				break;
			}
			if (commandLineArgs[i].CompareTo(ResourceStrings.DecodeString(-1506139912)) == 0)
			{
				flag = true;
			}
		}
		if (!flag && XmlConfigReader.SaveFileExists())
		{
			gameId = XmlConfigReader.LookupXmlValue(ResourceStrings.DecodeString(-1506139927));
		}
	}

	public string GetUserId()
	{
		return userId.ToString();
	}

	public bool HasDefaultGameId()
	{
		return gameId == ResourceStrings.DecodeString(-1506140108);
	}

	public static ServerConnector GetInstance()
	{
		if (instance == null)
		{
			CreateInstance();
		}
		return instance;
	}

	public PlayerIOClient.Client GetClient()
	{
		return client;
	}

	private void SetClient(PlayerIOClient.Client newClient)
	{
		client = newClient;
	}

	public bool IsConnected()
	{
		return connection != null && connection.Connected == true;
	}

	public void Authenticate(string username, string password, PlayerIOClient.Callback<PlayerIOClient.Client> onSuccess, PlayerIOClient.Callback<PlayerIOClient.PlayerIOError> onError)
	{
		Dictionary<string, string> authenticationArguments = new Dictionary<string, string>();
		authenticationArguments.Add(ResourceStrings.DecodeString(-1506144491), username);
		authenticationArguments.Add(ResourceStrings.DecodeString(-1506144506), password);
		authenticationArguments.Add(ResourceStrings.DecodeString(-1506139962), ResourceStrings.DecodeString(-1506099465));
		// On success, the client is stored before onSuccess runs, so coroutines waiting in
		// WaitForClient can proceed. Errors go straight to onError.
		PlayerIOClient.PlayerIO.Authenticate(gameId, ResourceStrings.DecodeString(-1506139986), authenticationArguments, null, delegate(PlayerIOClient.Client authenticatedClient)
		{
			Print.Log(ResourceStrings.DecodeString(-1506139223));
			// Drops the first six characters of ConnectUserId; ConnectWithAuth keeps the id whole.
			userId = authenticatedClient.ConnectUserId.Remove(0, 6);
			StoreClient(authenticatedClient);
			onSuccess(authenticatedClient);
		}, onError);
	}

	public void ConnectWithAuth(string connectUserId, string connectionId, string sharedSecret, PlayerIOClient.Callback<PlayerIOClient.Client> onSuccess, PlayerIOClient.Callback<PlayerIOClient.PlayerIOError> onError)
	{
		// The auth value is computed locally by CalcAuth from the user id and the shared secret.
		PlayerIOClient.PlayerIO.Connect(gameId, connectionId, connectUserId, PlayerIOClient.PlayerIO.CalcAuth(connectUserId, sharedSecret), null, null, delegate(PlayerIOClient.Client connectedClient)
		{
			userId = connectedClient.ConnectUserId;
			StoreClient(connectedClient);
			onSuccess(connectedClient);
		}, onError);
	}

	public void RecoverPassword(string usernameOrEmail, PlayerIOClient.Callback onSuccess, PlayerIOClient.Callback<PlayerIOClient.PlayerIOError> onError)
	{
		PlayerIOClient.PlayerIO.QuickConnect.SimpleRecoverPassword(gameId, usernameOrEmail, onSuccess, onError);
	}

	public void RunWithClient(Action<PlayerIOClient.Client> action)
	{
		// WaitForClient polls once per frame, so the action runs only after one of the sign-in
		// methods has stored a client.
		TaskRunner.Instance.Run(this.WaitForClient(delegate(PlayerIOClient.Client readyClient)
		{
			StoreClient(readyClient);
			action(readyClient);
		}));
	}

	public void LogError(string error, string details)
	{
		// While there is no live connection, errors are dropped, not queued.
		if (!this.IsConnected())
		{
			return;
		}
		this.GetClient().ErrorLog.WriteError(error, details, null, null);
	}

	/// <summary>
	/// Join failures reach onFailed with true as the second argument.
	/// </summary>
	public void ConnectSession(Action<RoomConnection2> onConnected, Action<Exception, bool> onFailed)
	{
		TaskRunner.Instance.Run(this.WaitForClient(delegate(PlayerIOClient.Client readyClient)
		{
			TaskRunner.Instance.Run(this.WaitUntilIdle(delegate
			{
				if (this.connection == null || !this.connection.Connected)
				{
					this.JoinLobby(readyClient, onConnected, delegate(Exception exception)
					{
						onFailed(exception, true);
					});
				}
				else
				{
					onConnected(new RoomConnection2(this.connection, readyClient));
				}
			}));
		}));
	}

	private void OnConnectionEstablished(PlayerIOClient.Client connectedClient, Action<RoomConnection2> onConnected, PlayerIOClient.Connection newConnection)
	{
		Print.Log(ResourceStrings.DecodeString(-1506140015));
		this.connection = newConnection;
		// This subscription lets OnDisconnected clear the field, so a later ConnectSession joins
		// again instead of reusing a dead connection.
		this.connection.AddOnDisconnect(new PlayerIOClient.DisconnectEventHandler(this.OnDisconnected));
		onConnected(new RoomConnection2(newConnection, connectedClient));
	}

	private void JoinLobby(PlayerIOClient.Client connectedClient, Action<RoomConnection2> onConnected, Action<Exception> onError)
	{
		string roomId = ResourceStrings.DecodeString(-1506139801) + connectedClient.ConnectUserId;
		// Three retries mean up to four attempts: retriesLeft runs 3, 2, 1, 0, with a 0.25 second
		// wait before each retry.
		this.JoinRoom(roomId, connectedClient, onConnected, onError, 3u);
	}

	private void JoinRoom(string roomId, PlayerIOClient.Client connectedClient, Action<RoomConnection2> onConnected, Action<Exception> onError, uint retriesLeft)
	{
		Print.Log(ResourceStrings.DecodeString(-1506139821));
		// While a maintenance notice has been received, no join is made and neither callback runs.
		if (MaintenanceNotifier.GetInstance().IsReceived())
		{
			return;
		}
		// Stays true through the whole retry chain, so queued ConnectSession calls wait until this
		// join succeeds or ReportError runs.
		this.isConnecting = true;
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary[ResourceStrings.DecodeString(-1506146937)] = Convert.ToBase64String(EasyAntiCheatClient.GetGUID());
		connectedClient.Multiplayer.CreateJoinRoom(roomId, ResourceStrings.DecodeString(-1506139845), true, null, dictionary, delegate(PlayerIOClient.Connection newConnection)
		{
			if (this.connection != null)
			{
				// Removing the old connection's handler means a late disconnect from the old room
				// cannot clear a newly stored connection.
				this.connection.OnDisconnect -= new PlayerIOClient.DisconnectEventHandler(this.OnDisconnected);
			}
			if (!newConnection.Connected)
			{
				if (retriesLeft > 0u)
				{
					TaskRunner.Instance.Run(this.RetryJoinRoom(roomId, connectedClient, onConnected, onError, retriesLeft));
				}
				else
				{
					this.ReportError(onError, new Exception(ResourceStrings.DecodeString(-1506139252)), roomId);
				}
				return;
			}
			MaintenanceNotifier.GetInstance().RegisterConnection(newConnection);
			this.OnConnectionEstablished(connectedClient, onConnected, newConnection);
			this.isConnecting = false;
		}, delegate(PlayerIOClient.PlayerIOError error)
		{
			this.ReportError(onError, error, roomId);
		});
	}

	private IEnumerable RetryJoinRoom(string roomId, PlayerIOClient.Client connectedClient, Action<RoomConnection2> onConnected, Action<Exception> onError, uint retriesLeft)
	{
		Print.Log(ResourceStrings.DecodeString(-1506140063));
		yield return new WaitForSeconds(0.25f);
		this.JoinRoom(roomId, connectedClient, onConnected, onError, retriesLeft - 1u);
	}

	private void ReportError(Action<Exception> onError, Exception exception, string roomId)
	{
		// Runs on the main thread: logs, writes the room id and the exception text to the server
		// error log under the user's id, calls onError, then clears isConnecting so waiting
		// session requests resume.
		MainThreadCaller.Instance.PushAction(delegate
		{
			Print.Log(ResourceStrings.DecodeString(-1506139351) + roomId + ResourceStrings.DecodeString(-1506115484) + exception.ToString());
			Dictionary<string, string> extraData = new Dictionary<string, string>();
			extraData.Add(ResourceStrings.DecodeString(-1506138768), roomId);
			extraData.Add(ResourceStrings.DecodeString(-1506098118), exception.ToString());
			this.GetClient().ErrorLog.WriteError(ResourceStrings.DecodeString(-1506138783), this.GetClient().ConnectUserId, null, extraData);
			onError(exception);
			this.isConnecting = false;
		});
	}

	private void OnDisconnected(object sender, string reason)
	{
		// Clearing both fields lets the next ConnectSession start a fresh join right away.
		this.connection = null;
		this.isConnecting = false;
		Debug.LogError(ResourceStrings.DecodeString(-1506139862) + reason);
	}

	private IEnumerator WaitForClient(Action<PlayerIOClient.Client> callback)
	{
		while (this.GetClient() == null)
		{
			yield return null;
		}
		callback(this.GetClient());
	}

	private IEnumerator WaitUntilIdle(Action action)
	{
		while (this.isConnecting)
		{
			yield return null;
		}
		action();
	}

	private void StoreClient(PlayerIOClient.Client newClient)
	{
		this.SetClient(newClient);
	}

	private static void CreateInstance()
	{
		ServerConnector.instance = new ServerConnector();
	}
}
