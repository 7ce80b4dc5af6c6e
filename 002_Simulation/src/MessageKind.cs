/// <summary>
/// The kind of a chat message, which decides how it is shown.
/// </summary>
public enum MessageKind
{
	Default,
	Player,
	Whisper,
	Party,
	Team,
	Clan,
	Global,
	Ranked,
	Moderator,
	Announcement
}
