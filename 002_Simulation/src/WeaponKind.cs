/// <summary>
/// How a weapon delivers its damage.
/// </summary>
public enum WeaponKind
{
	InstantProjectile,
	Plasma,
	Rail,
	NanoBeam
}
