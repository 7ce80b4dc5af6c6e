namespace PlayerIOClient
{
	/// <summary>
	/// A representation of a server endpoint
	/// </summary>
	public sealed class ServerEndpoint
	{
		/// <summary>
		/// Creates a server endpoint
		/// </summary>
		/// <param name="address">The ip address or dns address of the server</param>
		/// <param name="port">The port to connect to</param>
		public ServerEndpoint(string address, int port)
		{
			// Neither value is checked here, so an empty address or out-of-range port is kept as
			// passed.
			Address = address;
			Port = port;
		}
		
		/// <summary>
		/// The ip address or dns address of the server
		/// </summary>
		public string Address { get; private set; }
		
		/// <summary>
		/// The port to connect to
		/// </summary>
		public int Port { get; private set; }
	}
}
