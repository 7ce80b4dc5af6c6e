/// <summary>
/// How a battle ended for the player.
/// </summary>
public enum ResultType
{
	Win,
	Loss,
	Destroyed
}
