namespace PlayerIOClient.Internal
{
	/// <summary>
	/// A connection that wraps another one (Connection.AttachMessageProcessor builds it and calls
	/// Wrap). Being a Connection itself is what lets Connection.GetFirstInstanceOf find it.
	/// </summary>
	public abstract class MessageProcessor : Connection
	{
		/// <summary>The connection this processor wraps.</summary>
		protected Connection Inner;

		public virtual void Wrap(Connection connection)
		{
			Inner = connection;
		}
	}
}
