using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The shop's catalogue, and what the player owns of it as saved in PlayerPrefs: "Weapon_" + ID for
/// an owned weapon or gun, "Skill_" + ID for a skill's level, "Crystal_" + ID for an owned crystal
/// (1 when worn, 0 when not).
/// </summary>
public class ShopData
{
    public static readonly ShopData Instance = new ShopData();

    private readonly List<WeaponData> weapons = new List<WeaponData>
    {
        new WeaponData { ID = 1, Name = "WEAPON_1", Level = 1, WeaponType = 0, BaseDamage = 60, CoinPrice = 800 },
        new WeaponData { ID = 2, Name = "WEAPON_2", Level = 3, WeaponType = 1, BaseDamage = 90, StonePrice = 30 },
        new WeaponData { ID = 3, Name = "WEAPON_3", Level = 5, WeaponType = 2, BaseDamage = 140, CoinPrice = 2500 },
        new WeaponData { ID = 4, Name = "WEAPON_4", Level = 8, WeaponType = 0, BaseDamage = 220, StonePrice = 80 },
        new WeaponData { ID = 101, Name = "GUN_1", Level = 1, WeaponType = 0, BaseDamage = 40, CoinPrice = 600 },
        new WeaponData { ID = 102, Name = "GUN_2", Level = 4, WeaponType = 1, BaseDamage = 75, StonePrice = 25 },
        new WeaponData { ID = 103, Name = "GUN_3", Level = 7, WeaponType = 2, BaseDamage = 120, CoinPrice = 3000 }
    };

    // The weapon and the gun recommended at each gate, 0 to 20, by ID; 0 where the gate has none.
    // Gates 3, 5 and 7 also carry a crystal, so they have both.
    private readonly int[] recommWeapons = { 0, 1, 1, 1, 0, 2, 0, 3, 0, 4, 0, 2, 0, 3, 0, 4, 0, 4, 0, 0, 0 };
    private readonly int[] recommGuns = { 0, 0, 0, 101, 0, 102, 0, 103, 0, 0, 0, 102, 0, 103, 0, 101, 0, 0, 0, 0, 0 };

    private readonly int[] crystalIds = { 1, 2, 3 };

    private readonly List<SkillData> skills = new List<SkillData>();

    public ShopData()
    {
        AddSkill(1, "SKILL_SWORD_1", WeaponType.Sword, 10);
        AddSkill(2, "SKILL_SWORD_2", WeaponType.Sword, 15);
        AddSkill(3, "SKILL_SWORD_3", WeaponType.Sword, 20);
        AddSkill(4, "SKILL_GLOVE_1", WeaponType.Glove, 10);
        AddSkill(5, "SKILL_GLOVE_2", WeaponType.Glove, 15);
        AddSkill(6, "SKILL_BLADE_1", WeaponType.Blade, 10);
        AddSkill(7, "SKILL_BLADE_2", WeaponType.Blade, 15);
        AddSkill(8, "SKILL_BLADE_3", WeaponType.Blade, 20);
        AddSkill(9, "SKILL_BLADE_4", WeaponType.Blade, 25);
    }

    /// <summary>
    /// The rows of levels 1 to 5 of one skill: each level costs its number times the base price.
    /// </summary>
    private void AddSkill(int id, string name, WeaponType type, int price)
    {
        for (int level = 1; level <= 5; level++)
        {
            skills.Add(new SkillData { ID = id, Name = name, Level = level, SkillCost = price * level, CD = 12 - level,
                SkillDamage = 1f + 0.25f * level, SkillDamageAdd = 50 * level, WeaponType = (int)type, PartID = id, DuringTime = 2 });
        }
    }

    public WeaponData GetRecommWeapon(int gate)
    {
        return Owned(recommWeapons[gate]);
    }

    public WeaponData GetRecommGun(int gate)
    {
        return Owned(recommGuns[gate]);
    }

    private WeaponData Owned(int id)
    {
        WeaponData row = weapons.Find(w => w.ID == id);
        if (row == null)
        {
            return new WeaponData();
        }
        row.IsMine = PlayerPrefs.HasKey("Weapon_" + id);
        return row;
    }

    public List<CrystalData> GetMyCrystalList()
    {
        return crystalIds.Where(id => PlayerPrefs.HasKey("Crystal_" + id))
            .Select(id => new CrystalData { CrystalID = id, Equipped = PlayerPrefs.GetInt("Crystal_" + id) }).ToList();
    }

    /// <summary>
    /// The IDs, as text, and the levels of the skills that the player has raised.
    /// </summary>
    public void GetMySkillList(out ArrayList skillIds, out ArrayList skillLevels)
    {
        skillIds = new ArrayList();
        skillLevels = new ArrayList();
        foreach (SkillData skill in skills.Where(s => s.Level == 1 && PlayerPrefs.HasKey("Skill_" + s.ID)))
        {
            skillIds.Add(skill.ID.ToString());
            skillLevels.Add(PlayerPrefs.GetInt("Skill_" + skill.ID));
        }
    }

    /// <summary>
    /// The names of one type's skills in catalogue order, with their IDs and their level-1 damage and
    /// cool-down. There are no descriptions.
    /// </summary>
    public string[] SkillNameList(WeaponType type, out string[] descriptions, out string[] skillInfo1, out string[] skillInfo2, out string[] ids)
    {
        List<SkillData> rows = skills.FindAll(s => s.WeaponType == (int)type && s.Level == 1);
        descriptions = new string[0];
        skillInfo1 = rows.Select(s => s.SkillDamage.ToString()).ToArray();
        skillInfo2 = rows.Select(s => s.CD.ToString()).ToArray();
        ids = rows.Select(s => s.ID.ToString()).ToArray();
        return rows.Select(s => s.Name).ToArray();
    }

    /// <summary>
    /// The SkillCost of the level after the given one.
    /// </summary>
    public int GetSkillNextLevelPrice(string id, string level)
    {
        int next = int.Parse(level) + 1;
        return skills.Find(s => s.ID.ToString() == id && s.Level == next).SkillCost;
    }
}
