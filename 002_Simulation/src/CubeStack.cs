/// <summary>
/// Plain data pair of an unsigned cube id and its count.
/// </summary>
internal sealed class CubeStack
{
	public uint cubeId;
	public uint count;
}
