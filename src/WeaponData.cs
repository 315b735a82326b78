/// <summary>
/// Weapon shop record; a zero CoinPrice makes the recommendation list show StonePrice instead.
/// </summary>
public class WeaponData
{
    public int ID { get; set; }

    public string Name { get; set; }

    public int Level { get; set; }

    public int WeaponType { get; set; }

    public int BaseDamage { get; set; }

    public int CoinPrice { get; set; }

    public int StonePrice { get; set; }

    public bool IsMine { get; set; }
}
