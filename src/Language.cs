/*
 * Language.Get returns the English text for a key, or the key itself when none is stored.
 */
using System.Collections.Generic;

/// <summary>
/// The English text of each key; a key with no text is shown as it is.
/// </summary>
public class Language
{
    /// <summary>
    /// The keys are the names ShopData's catalogue uses for weapons, guns and skills.
    /// </summary>
    private static readonly Dictionary<string, string> english = new Dictionary<string, string>
    {
        { "RECOMMEND", "Recommended" },
        { "WEAPON_1", "Iron Sword" },
        { "WEAPON_2", "Stone Fist" },
        { "WEAPON_3", "Moon Blade" },
        { "WEAPON_4", "Dragon Sword" },
        { "GUN_1", "Pistol" },
        { "GUN_2", "Shotgun" },
        { "GUN_3", "Rifle" },
        { "ACCESSORY_1", "Red Crystal" },
        { "ACCESSORY_2", "Blue Crystal" },
        { "ACCESSORY_3", "Gold Crystal" },
        { "SKILL_SWORD_1", "Slash" },
        { "SKILL_SWORD_2", "Whirl" },
        { "SKILL_SWORD_3", "Thrust" },
        { "SKILL_GLOVE_1", "Jab" },
        { "SKILL_GLOVE_2", "Quake" },
        { "SKILL_BLADE_1", "Cleave" },
        { "SKILL_BLADE_2", "Storm" },
        { "SKILL_BLADE_3", "Fury" },
        { "SKILL_BLADE_4", "Eclipse" }
    };

    public static string Get(string key)
    {
        string text;
        // For example, Get("WEAPON_3") gives "Moon Blade", while Get("SKILL_GLOVE_3") has no entry
        // and comes back unchanged. A null key makes TryGetValue throw ArgumentNullException.
        return english.TryGetValue(key, out text) ? text : key;
    }
}
