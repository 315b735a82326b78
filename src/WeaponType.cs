/// <summary>
/// The values are those of the catalogue's WeaponType column.
/// </summary>
public enum WeaponType
{
    Sword = 0,
    Glove = 1,
    Blade = 2
}
