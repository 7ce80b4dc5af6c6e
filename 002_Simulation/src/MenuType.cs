/// <summary>
/// The kind of game a menu leads to.
/// </summary>
public enum MenuType
{
	SinglePlayer,
	Multiplayer,
	Spectator
}
