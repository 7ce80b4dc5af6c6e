namespace PlayerIOClient
{
	/// <summary>Receives a message that arrived on a connection.</summary>
	public delegate void MessageReceivedEventHandler(object sender, Message e);

	/// <summary>Told that a connection closed, and why.</summary>
	public delegate void DisconnectEventHandler(object sender, string message);

	/// <summary>
	/// Connection's missing half: the message and disconnect events its users subscribe to, and
	/// the AddOn forms that subscribe to them.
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
	}
}
