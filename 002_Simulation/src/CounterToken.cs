/// <summary>
/// Wraps one unsigned counter in a reference type, so every holder of the same instance reads and
/// updates one shared Value.
/// </summary>
internal sealed class CounterToken
{
	public CounterToken(uint value)
	{
		this.Value = value;
	}

	public uint Value;
}
