/// <summary>
/// Plain data record: an unsigned unique id, a uint array of cube data and a name.
/// </summary>
internal sealed class GarageData
{
	public uint uniqueId;
	public uint[] cubeData;
	public string name;
}
