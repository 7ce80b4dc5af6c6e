/// <summary>
/// How a player chose the battle to join.
/// </summary>
public enum JoinMode
{
	Automatic,
	FromList
}
