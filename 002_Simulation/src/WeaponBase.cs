/// <summary>
/// Base weapon holding damage, spread, magazine size and a category, all set once by the
/// constructor. The virtual getters return the stored values unless a subclass overrides them, and
/// GetAverageValue gives 0 by default. GetCategoryOf reads a cube's weapon category from the
/// catalog, and catalog data must exist for that id, since the entry is dereferenced directly.
/// </summary>
internal abstract class WeaponBase
{
    protected float Damage;
    protected float Spread;
    protected int MagazineSize;
    private WeaponCategory _category;

    public WeaponBase(float damage, float spread, int magazineSize, WeaponCategory category)
    {
        Damage = damage;
        Spread = spread;
        MagazineSize = magazineSize;
        SetCategory(category);
    }

    private void SetCategory(WeaponCategory category)
    {
        _category = category;
    }

    public WeaponCategory GetCategory()
    {
        return _category;
    }

    public virtual float GetDamage()
    {
        return Damage;
    }

    public virtual int GetMagazineSize()
    {
        return MagazineSize;
    }

    public virtual float GetSpread()
    {
        return Spread;
    }

    public virtual float GetAverageValue(int strength)
    {
        return 0f;
    }

    public static WeaponCategory GetCategoryOf(uint cubeId, CubeCatalog cubeCatalog)
    {
        CubeTypeData data = cubeCatalog.CubeTypeDataOf((CubeTypeID)cubeId);
        return data.cubeData.weaponCategory;
    }
}
