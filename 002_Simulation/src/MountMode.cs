/// <summary>
/// How a part is mounted on its cube.
/// </summary>
public enum MountMode
{
	None,
	MountHorizontal
}
