/// <summary>
/// The server clock as the client keeps it: ServerTimeClientTicker advances time each frame.
/// </summary>
public interface IServerTimeClient
{
	float time { get; set; }
}
