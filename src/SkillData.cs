/// <summary>
/// Skill record holding level, cost, CD, damage value and damage add, duration, weapon type and
/// part ID.
/// </summary>
public class SkillData
{


    public int ID { get; set; }

    public string Name { get; set; }

    public int Level { get; set; }

    public int SkillCost { get; set; }

    public int CD { get; set; }

    public float SkillDamage { get; set; }

    public int SkillDamageAdd { get; set; }

    public int WeaponType { get; set; }

    public int PartID { get; set; }

    public int DuringTime { get; set; }
}
