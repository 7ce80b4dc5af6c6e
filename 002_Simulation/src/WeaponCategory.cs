/// <summary>
/// The kind of weapon a cube carries; the cube list sends it as this enum's integer value.
/// </summary>
public enum WeaponCategory
{
	None,
	LaserCannon,
	PlasmaCannon,
	RailGun,
	NanoBeam,
	NotAWeapon
}
