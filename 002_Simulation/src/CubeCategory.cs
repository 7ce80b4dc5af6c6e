/// <summary>
/// The group a cube type belongs to in the catalog.
/// </summary>
public enum CubeCategory
{
	Chassis,
	Cosmetic,
	Special
}
