/// <summary>
/// Weapon component that adds a Damage value to the inherited Owner.
/// </summary>
public class Sword : WeaponBase
{
    public float Damage;
}
