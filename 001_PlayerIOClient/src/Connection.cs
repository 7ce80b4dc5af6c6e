using System;
using PlayerIOClient.Internal;

namespace PlayerIOClient {

    /// <summary>
    /// A connection to the game server.
    /// </summary>
    public abstract partial class Connection {

		/// <summary>
		/// Indicates whether this connection is aborted or not.
		/// </summary>
		public abstract bool Connected { get; }

		/// <summary>
		/// Sends data to the game server.
		/// </summary>
		/// <param name="type">The type of the message.</param>
		/// <param name="parameters">The message parameters/data.</param>
		public abstract void Send(string type, params object[] parameters);

		/// <summary>
		/// Sends data to the game server.
		/// </summary>
		/// <param name="message">The message to send.</param>
		public Message Send(Message message) {
			// The message's type and its ToArray() result go to the abstract overload. The array
			// binds directly as the params list, so each element arrives as its own parameter. The
			// same Message instance is returned, so a caller can build, send and keep a reference
			// in one expression.
			Send(message.Type, message.ToArray());
			return message;
		}

		/// <summary>
		/// Any CustomSerializable is turned into a Message through ToMessage() and then sent
		/// through Send(Message). A null data argument fails at the ToMessage() call before
		/// anything is sent.
		/// </summary>
		public void Send<T>(T data) where T : CustomSerializable {
			Send(data.ToMessage());
		}

		/// <summary>
		/// Sends a PING message to the server and verifies that the connection is still open.
		/// </summary>
		/// <param name="successCallback">Success callback. (optional)</param>
		/// <param name="errorCallback">Error callback. (optional)</param>
		public abstract void Client_Ping(Callback<bool> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Sets maximum allowed latency and minimum number of acknowledged pings before a connection is dropped.
		/// Note that a default of 1000ms latency and 3 pings is used as a maximum if this method is omitted!
		/// </summary>
		/// <param name="rttMs">The maximum round-trip latency in ms. Use the special value DISABLE_LATENCY_CHECK to allow any latency. (optional)</param>
		/// <param name="minCount">The minimum ping acks necessary for a connection to be kept when reaching the maximum round-trip latency. (optional)</param>
		public abstract void Client_SetRTTCheck(int rttMs, int minCount);

		/// <summary>
		/// Gets the game server to drop old, pending messages for quick matchmaking.
		/// </summary>
		/// <param name="lobbyMsgsOnly">At true, only lobby messages will be dropped.</param>
		public abstract void Client_DropOldMessages(bool lobbyMsgsOnly);

		/// <summary>
		/// Makes this connection join the lobby chat system.
		/// </summary>
		public abstract void JoinLobbyChat();

		/// <summary>
		/// Makes this connection leave the lobby chat system.
		/// </summary>
		public abstract void LeaveLobbyChat();

		/// <summary>
		/// Stores a message in the lobby message system. This message will time out after lifetime seconds. This message can be removed manually as well at any time using RemoveLobbyMessage.
		/// This message will not be delivered to any other active connection, instead, GetLobbyMessages must be used on other connections actively listening for messages of that type.
		/// </summary>
		/// <param name="lifetime">The lifetime of the message in seconds. If this value is set to lower than 0, the message will live forever or until removed.</param>
		/// <param name="message">The message to store.</param>
		public abstract void StoreLobbyMessage(int lifetime, Message message);

		/// <summary>
		/// Reads out any messages of a certain type from the lobby message system. The message will then be removed from the system.
		/// </summary>
		/// <param name="successCallback">Success callback with all messages of the given type.</param>
		/// <param name="errorCallback">Error callback. (optional)</param>
		/// <param name="messageTypes">The message types to listen for.</param>
		public abstract void GetLobbyMessages(Callback<Message[]> successCallback, Callback<PlayerIOError> errorCallback, params string[] messageTypes);

		/// <summary>
		/// Clears out any lobby messages containing the provided indexes.
		/// </summary>
		/// <param name="indexes">The indexes of the messages to remove.</param>
		/// <param name="successCallback">Success callback with all indexes that were actually removed.</param>
		/// <param name="errorCallback">Error callback. (optional)</param>
		public abstract void RemoveLobbyMessages(int[] indexes, Callback<bool[]> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Disconnects from the game server.
		/// </summary>
		public abstract void Disconnect();

		/// <summary>
		/// Wraps a IMessageProcessor around this connection.
		/// Please see the manual and the GetFirstInstanceOf method for more information on that subject.
		/// </summary>
		/// <typeparam name="T">Type of the IMessageProcessor.</typeparam>
		/// <returns>The MessageProcessor wrapping this connection.</returns>
		public T AttachMessageProcessor<T>() where T : Internal.MessageProcessor, new() {
			// The new() constraint is what allows the processor to be created here. Wrap runs
			// before the return, so the caller never receives a processor that is not yet bound to
			// this connection.
			var processor = new T();
			processor.Wrap(this);
			return processor;
		}

		/// <summary>
		/// Gets the first class instance in this connection (or in a subset of it) that implements a feature-rich Message processor.
		/// Using this method, you do not manually have to wire up message handlers, instead, a prebuilt class instance will be found
		/// and have its message handlers wired up. Useful for larger projects.
		/// </summary>
		/// <typeparam name="T">The type of the message processor class. For example, if you want to find the type MessageReceiver, you should call myConnection.GetFirstInstanceOf&lt;MessageReceiver&gt; ().</typeparam>
		/// <returns>The first instance found, or null if no instance was found.</returns>
        public T GetFirstInstanceOf<T>() where T : Internal.MessageProcessor {
            // Only this connection object itself is tested against T. When it is not a T, the
            // result is null, so callers must check for null before using the result.
            if (this is T)
                return (T)this;
            else
                return null;
		}

	}

}
