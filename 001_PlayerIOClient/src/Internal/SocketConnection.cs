using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// A connection to a room server over TCP, joined with the join key the API handed out. Frames
	/// are read on a background thread; callbacks, messages and the disconnect are delivered on the
	/// engine loop, in arrival order.
	/// </summary>
	public class SocketConnection : Connection
	{
		/// <summary>What a pending delivery is: a callback or the disconnect, a room message, or a lobby message.</summary>
		enum Kind { Other, RoomMessage, LobbyMessage }

		readonly object sync = new object();
		readonly Queue<KeyValuePair<Kind, Action>> pending = new Queue<KeyValuePair<Kind, Action>>();
		readonly Dictionary<int, Action<Message>> answers = new Dictionary<int, Action<Message>>();
		GameObject host;
		TcpClient client;
		Stream stream;
		volatile bool connected;
		int lastRequest;
		int rttLimitMs = int.MaxValue, rttMinCount = 1, slowPings;

		public SocketConnection(PlayerIOClient.ServerEndpoint endpoint, string joinKey, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback, bool useSecureConnection)
		{
			host = new GameObject("PlayerIO-RoomConnection");
			UnityEngine.Object.DontDestroyOnLoad(host);
			host.AddComponent<Pump>().connection = this;
			var join = new MessageImpl(RoomMessageFormat.Join, joinKey ?? "");
			if (joinData != null)
				foreach (var pair in joinData)
					join.Add(pair.Key, pair.Value);
			new Thread(() => Run(endpoint, join, successCallback, errorCallback)) { IsBackground = true, Name = "RoomConnection" }.Start();
		}

		void Run(PlayerIOClient.ServerEndpoint endpoint, Message join, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			try
			{
				Serve(endpoint, join, successCallback, errorCallback);
			}
			finally
			{
				// The engine object that delivers is not needed once the connection is gone.
				Deliver(Kind.Other, () => UnityEngine.Object.Destroy(host));
			}
		}

		void Serve(PlayerIOClient.ServerEndpoint endpoint, Message join, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			try
			{
				client = new TcpClient(endpoint.Address, endpoint.Port) { NoDelay = true };
				stream = client.GetStream();
				Write(join);
				Message answer = RoomMessageFormat.ReadFrame(stream);
				if (answer == null || answer.Type != RoomMessageFormat.Joined)
				{
					string reason = answer != null && answer.Count > 0 ? answer.GetString(0) : "The room server closed the connection";
					client.Close();
					Deliver(Kind.Other, () => { if (errorCallback != null) errorCallback(new PlayerIOError(ErrorCode.GeneralError, reason)); });
					return;
				}
				connected = true;
				Deliver(Kind.Other, () => { if (successCallback != null) successCallback(this); });
			}
			catch (Exception e)
			{
				Deliver(Kind.Other, () => { if (errorCallback != null) errorCallback(new PlayerIOError(ErrorCode.NetworkIssue, e.Message)); });
				return;
			}
			string closeReason = "Disconnected";
			try
			{
				Message message;
				while ((message = RoomMessageFormat.ReadFrame(stream)) != null)
					Receive(message);
			}
			catch (Exception e)
			{
				closeReason = e.Message;
			}
			bool wasConnected = connected;
			connected = false;
			if (wasConnected)
				Deliver(Kind.Other, () => RaiseDisconnect(closeReason));
		}

		void Receive(Message message)
		{
			if (message.Type == RoomMessageFormat.Pong || message.Type == RoomMessageFormat.LobbyMessages || message.Type == RoomMessageFormat.LobbyRemoved)
			{
				Action<Message> answer;
				lock (sync)
				{
					int id = message.GetInt(0);
					if (answers.TryGetValue(id, out answer))
						answers.Remove(id);
				}
				if (answer != null)
					Deliver(Kind.Other, () => answer(message));
			}
			else if (message.Type == RoomMessageFormat.LobbyStore)
			{
				Message inner = RoomMessageFormat.ReadFrame(new MemoryStream(message.GetByteArray(1)));
				Deliver(Kind.LobbyMessage, () => RaiseMessage(inner));
			}
			else
				Deliver(Kind.RoomMessage, () => RaiseMessage(message));
		}

		void Deliver(Kind kind, Action action)
		{
			lock (sync)
				pending.Enqueue(new KeyValuePair<Kind, Action>(kind, action));
		}

		/// <summary>Runs what arrived since the last frame, on the engine loop.</summary>
		class Pump : MonoBehaviour
		{
			internal SocketConnection connection;

			void Update()
			{
				while (true)
				{
					KeyValuePair<Kind, Action> next;
					lock (connection.sync)
					{
						if (connection.pending.Count == 0)
							return;
						next = connection.pending.Dequeue();
					}
					next.Value();
				}
			}
		}

		void Write(Message message)
		{
			byte[] frame = RoomMessageFormat.Frame(message);
			lock (sync)
				stream.Write(frame, 0, frame.Length);
		}

		int Request(Action<Message> answer)
		{
			lock (sync)
			{
				int id = ++lastRequest;
				answers[id] = answer;
				return id;
			}
		}

		public override bool Connected { get { return connected; } }

		public override void Send(string type, params object[] parameters)
		{
			if (!connected)
				throw new PlayerIOError(ErrorCode.GeneralError, "The connection is not open");
			Write(new MessageImpl(type, parameters));
		}

		/// <summary>Answers true when the server echoes; a round trip slower than the RTT check counts toward a disconnect.</summary>
		public override void Client_Ping(Callback<bool> successCallback, Callback<PlayerIOError> errorCallback)
		{
			if (!connected)
			{
				if (errorCallback != null) errorCallback(new PlayerIOError(ErrorCode.NetworkIssue, "The connection is not open"));
				return;
			}
			DateTime sent = DateTime.UtcNow;
			int id = Request(answer =>
			{
				slowPings = (DateTime.UtcNow - sent).TotalMilliseconds > rttLimitMs ? slowPings + 1 : 0;
				if (slowPings >= rttMinCount)
					Disconnect();
				if (successCallback != null) successCallback(true);
			});
			Write(new MessageImpl(RoomMessageFormat.Ping, id));
		}

		public override void Client_SetRTTCheck(int rttMs, int minCount)
		{
			rttLimitMs = rttMs;
			rttMinCount = Math.Max(1, minCount);
		}

		/// <summary>Drops the messages that arrived but were not delivered yet (only the lobby ones, when asked).</summary>
		public override void Client_DropOldMessages(bool lobbyMsgsOnly)
		{
			lock (sync)
			{
				var kept = new List<KeyValuePair<Kind, Action>>(pending);
				pending.Clear();
				foreach (var item in kept)
					if (item.Key == Kind.Other || (lobbyMsgsOnly && item.Key == Kind.RoomMessage))
						pending.Enqueue(item);
			}
		}

		public override void JoinLobbyChat()
		{
			Send(RoomMessageFormat.LobbyJoin);
		}

		public override void LeaveLobbyChat()
		{
			Send(RoomMessageFormat.LobbyLeave);
		}

		public override void StoreLobbyMessage(int lifetime, Message message)
		{
			Send(RoomMessageFormat.LobbyStore, lifetime, RoomMessageFormat.Frame(message));
		}

		public override void GetLobbyMessages(Callback<Message[]> successCallback, Callback<PlayerIOError> errorCallback, params string[] messageTypes)
		{
			int id = Request(answer =>
			{
				var found = new Message[answer.Count - 1];
				for (uint i = 1; i < answer.Count; i++)
					found[i - 1] = RoomMessageFormat.ReadFrame(new MemoryStream(answer.GetByteArray(i)));
				if (successCallback != null) successCallback(found);
			});
			var request = new List<object> { id };
			request.AddRange(messageTypes ?? new string[0]);
			Send(RoomMessageFormat.LobbyGet, request.ToArray());
		}

		public override void RemoveLobbyMessages(int[] indexes, Callback<bool[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			int id = Request(answer =>
			{
				var removed = new bool[answer.Count - 1];
				for (uint i = 1; i < answer.Count; i++)
					removed[i - 1] = answer.GetBoolean(i);
				if (successCallback != null) successCallback(removed);
			});
			var request = new List<object> { id };
			foreach (int index in indexes)
				request.Add(index);
			Send(RoomMessageFormat.LobbyRemove, request.ToArray());
		}

		public override void Disconnect()
		{
			if (client != null)
				client.Close();
		}
	}
}
