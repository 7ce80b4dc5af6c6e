/// <summary>
/// Immutable bundle of thirteen weapon properties. The constructor routes each argument through a
/// private setter, and only the getters are public, so the values cannot change after construction.
/// Callers must follow the constructor's parameter order, which differs from the field order:
/// fireDelay comes third, before recoil, so swapping those two float arguments compiles but mixes
/// up the values. No setter checks its input, so negative delays, clip sizes or reserve counts are
/// stored as given.
/// </summary>
internal sealed class WeaponStats
{
    private float damage;
    private uint ammo;
    private float recoil;
    private int clipSize;
    private int reserveAmmo;
    private float fireDelay;
    private WeaponCategory category;
    private uint cost;
    private bool isAutomatic;
    private bool isScoped;
    private bool isSilenced;
    private bool isExplosive;
    private bool isUnlocked;
    public WeaponStats(float damage, uint ammo, float fireDelay, float recoil, int clipSize, int reserveAmmo, WeaponCategory category, uint cost, bool isAutomatic, bool isScoped, bool isSilenced, bool isExplosive, bool isUnlocked)
    {
        this.SetDamage(damage);
        this.SetAmmo(ammo);
        this.SetFireDelay(fireDelay);
        this.SetRecoil(recoil);
        this.SetClipSize(clipSize);
        this.SetReserveAmmo(reserveAmmo);
        this.SetCategory(category);
        this.SetCost(cost);
        this.SetIsAutomatic(isAutomatic);
        this.SetIsScoped(isScoped);
        this.SetIsSilenced(isSilenced);
        this.SetIsExplosive(isExplosive);
        this.SetIsUnlocked(isUnlocked);
    }
    public float GetDamage()
    {
        return this.damage;
    }
    private void SetDamage(float value)
    {
        this.damage = value;
    }
    public uint GetAmmo()
    {
        return this.ammo;
    }
    private void SetAmmo(uint value)
    {
        this.ammo = value;
    }
    public float GetRecoil()
    {
        return this.recoil;
    }
    private void SetRecoil(float value)
    {
        this.recoil = value;
    }
    public int GetClipSize()
    {
        return this.clipSize;
    }
    private void SetClipSize(int value)
    {
        this.clipSize = value;
    }
    public int GetReserveAmmo()
    {
        return this.reserveAmmo;
    }
    private void SetReserveAmmo(int value)
    {
        this.reserveAmmo = value;
    }
    public float GetFireDelay()
    {
        return this.fireDelay;
    }
    private void SetFireDelay(float value)
    {
        this.fireDelay = value;
    }
    public WeaponCategory GetCategory()
    {
        return this.category;
    }
    private void SetCategory(WeaponCategory value)
    {
        this.category = value;
    }
    public uint GetCost()
    {
        return this.cost;
    }
    private void SetCost(uint value)
    {
        this.cost = value;
    }
    public bool GetIsAutomatic()
    {
        return this.isAutomatic;
    }
    private void SetIsAutomatic(bool value)
    {
        this.isAutomatic = value;
    }
    public bool GetIsScoped()
    {
        return this.isScoped;
    }
    private void SetIsScoped(bool value)
    {
        this.isScoped = value;
    }
    public bool GetIsSilenced()
    {
        return this.isSilenced;
    }
    private void SetIsSilenced(bool value)
    {
        this.isSilenced = value;
    }
    public bool GetIsExplosive()
    {
        return this.isExplosive;
    }
    private void SetIsExplosive(bool value)
    {
        this.isExplosive = value;
    }
    public bool GetIsUnlocked()
    {
        return this.isUnlocked;
    }
    private void SetIsUnlocked(bool value)
    {
        this.isUnlocked = value;
    }
}
