/// <summary>
/// Spawn record for one enemy: wave, coin drop values, position as three separate floats, blood,
/// power and experience values, a count, and integer codes for enemy, skill, attack and weapon
/// types.
/// </summary>
public class Monster
{
    public int Wave { get; set; }

    public float CoinDropPL { get; set; }

    public int CoinDropNum { get; set; }

    public float PositionX { get; set; }

    public float PositionY { get; set; }

    public float PositionZ { get; set; }

    public string Name { get; set; }

    public int BloodValue { get; set; }

    public int PowerValue { get; set; }

    public int ExpValue { get; set; }

    /// <summary>
    /// 当前关卡的。
    /// </summary>
    public int Num { get; set; }

    public int EnemyType { get; set; }

    public int SkillType { get; set; }

    public int AttackType { get; set; }

    public int WeaponType { get; set; }

    public int OthersID { get; set; }
}
