namespace PlayerIOClient
{
	/// <summary>Receives a message that arrived on a connection.</summary>
	public delegate void MessageReceivedEventHandler(object sender, Message e);

	/// <summary>Told that a connection closed, and why.</summary>
	public delegate void DisconnectEventHandler(object sender, string message);

	/// <summary>
	/// Connection's missing half: the message and disconnect events its users subscribe to, the
	/// AddOn forms that subscribe to them, and the raisers a concrete connection calls.
	/// </summary>
	public abstract partial class Connection
	{
		public event MessageReceivedEventHandler OnMessage;

		public event DisconnectEventHandler OnDisconnect;

		public void AddOnMessage(MessageReceivedEventHandler handler)
		{
			OnMessage += handler;
		}

		public void AddOnDisconnect(DisconnectEventHandler handler)
		{
			OnDisconnect += handler;
		}

		/// <summary>Tells the OnMessage subscribers; a concrete connection calls it for each message.</summary>
		protected void RaiseMessage(Message message)
		{
			var handler = OnMessage;
			if (handler != null)
				handler(this, message);
		}

		/// <summary>Tells the OnDisconnect subscribers why the connection closed.</summary>
		protected void RaiseDisconnect(string reason)
		{
			var handler = OnDisconnect;
			if (handler != null)
				handler(this, reason);
		}
	}
}
