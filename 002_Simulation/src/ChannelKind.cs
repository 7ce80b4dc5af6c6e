/// <summary>
/// The stream an event-stream message belongs to.
/// </summary>
public enum ChannelKind
{
	HealthKill,
	ComponentPickUp
}
