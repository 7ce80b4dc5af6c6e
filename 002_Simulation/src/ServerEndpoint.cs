/// <summary>
/// Holds a server host, token and port as public mutable fields that the constructor fills.
/// </summary>
internal sealed class ServerEndpoint
{
	public string Host;

	public string Token;

	public uint Port;

	public ServerEndpoint(string host, string token, uint port)
	{
		Host = host;
		Token = token;
		Port = port;
	}
}
