/// <summary>
/// Player stats record: HP, experience and the experience to upgrade, SP, damage, level and skin
/// ID.
/// </summary>
public class PlayerData
{
    public int HP { get; set; }

    public int EXP { get; set; }

    public int UpgradEXP { get; set; }

    public int SP { get; set; }

    public int Damage { get; set; }

    public int Level { get; set; }

    public int SkinID { get; set; }
}
