/// <summary>
/// Holds a single mutable unsigned 64-bit tick count that starts at zero.
/// </summary>
internal sealed class TickStamp
{
	public ulong Ticks;
}
