/// <summary>
/// Holds a cube category, which is Chassis unless set otherwise.
/// </summary>
internal sealed class CubeCategoryData
{
	public CubeCategory category = CubeCategory.Chassis;
}
