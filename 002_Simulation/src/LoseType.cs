/// <summary>
/// Why a player lost a battle; ReportGameResultRequest sends it as this enum's integer value.
/// </summary>
public enum LoseType
{
	TeamDefeat,
	TeleportOut
}
