/*
 * Lazily created singleton that owns one LobbyClient and the one-shot callback lists for ready and
 * disconnect. SendRequest creates the client from the first address it receives and reuses it
 * afterward, so later addresses have no effect. If the client is ready, the observer is created at
 * once; otherwise the request waits in readyCallbacks until InvokeReadyCallbacks is called.
 */
using System;
using System.Runtime.CompilerServices;
using PlayerIOClient;
using System.Collections.Generic;
using UnityEngine;

internal sealed class NetworkConnectionManager
{
	private static NetworkConnectionManager instance;

	private LobbyClient lobbyClient;

	private global::System.Action readyCallbacks;

	private global::System.Action disconnectCallbacks;

	private NetworkConnectionManager()
	{
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddReadyCallback(global::System.Action callback)
	{
		readyCallbacks = (global::System.Action)global::System.Delegate.Combine(readyCallbacks, callback);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveReadyCallback(global::System.Action callback)
	{
		readyCallbacks = (global::System.Action)global::System.Delegate.Remove(readyCallbacks, callback);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddDisconnectCallback(global::System.Action callback)
	{
		disconnectCallbacks = (global::System.Action)global::System.Delegate.Combine(disconnectCallbacks, callback);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveDisconnectCallback(global::System.Action callback)
	{
		disconnectCallbacks = (global::System.Action)global::System.Delegate.Remove(disconnectCallbacks, callback);
	}

	public static NetworkConnectionManager GetInstance()
	{
		if (instance == null)
		{
			instance = new NetworkConnectionManager();
		}
		return instance;
	}

	/// <summary>
	/// Work for a client that is not yet ready is deferred, not dropped, so InvokeReadyCallbacks
	/// must be called once the connection is ready.
	/// </summary>
	public void SendRequest(string address, global::System.Action<FriendPhotonRouter> responseHandler)
	{
		if (lobbyClient == null)
		{
			lobbyClient = new LobbyClient(address);
		}
		if (lobbyClient.IsConnectedAndReady)
		{
			lobbyClient.CreateObserver(responseHandler);
		}
		else
		{
			readyCallbacks = (global::System.Action)global::System.Delegate.Combine(readyCallbacks, (global::System.Action)delegate
			{
				lobbyClient.CreateObserver(responseHandler);
			});
		}
	}

	public void Close()
	{
		if (lobbyClient != null)
		{
			lobbyClient.ResumeTaskRunner();
		}
	}

	public void Open()
	{
		if (lobbyClient != null)
		{
			lobbyClient.PauseTaskRunner();
		}
	}

	/// <summary>
	/// Shuts the client down but keeps the reference, so a later SendRequest reuses the same
	/// instance.
	/// </summary>
	public void Reset()
	{
		if (lobbyClient != null)
		{
			lobbyClient.Shutdown();
		}
	}

	/// <summary>
	/// Clears the list after running it, so each callback runs at most once and must be added again
	/// for the next connection.
	/// </summary>
	public void InvokeReadyCallbacks()
	{
		if (readyCallbacks != null)
		{
			readyCallbacks();
		}
		readyCallbacks = null;
	}

	/// <summary>
	/// Follows the same one-shot rule as the ready list.
	/// </summary>
	public void InvokeDisconnectCallbacks()
	{
		if (disconnectCallbacks != null)
		{
			disconnectCallbacks();
		}
		disconnectCallbacks = null;
	}
}
