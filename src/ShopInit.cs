using UnityEngine;

/// <summary>
/// Spends the player's saved stones and saves skill levels (PlayerPrefs "Stone" and "Skill_" + ID).
/// </summary>
public class ShopInit : MonoBehaviour
{
    private static ShopInit _instance;

    public static ShopInit Instance
    {
        get
        {
            return _instance;
        }
    }

    public AudioSource SoundBuy;

    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Spends count stones where the saved stones cover them; otherwise returns false and spends none.
    /// </summary>
    public bool ConsumeStone(int count)
    {
        int stones = PlayerPrefs.GetInt("Stone");
        if (stones < count)
        {
            return false;
        }
        PlayerPrefs.SetInt("Stone", stones - count);
        return true;
    }

    public void BuySkill(string id)
    {
        PlayerPrefs.SetInt("Skill_" + id, 1);
    }

    /// <summary>
    /// Raises the saved level by one, from 1 where the skill has none, and returns it.
    /// </summary>
    public int UpgradeSkill(string id)
    {
        int level = PlayerPrefs.GetInt("Skill_" + id, 1) + 1;
        PlayerPrefs.SetInt("Skill_" + id, level);
        return level;
    }
}
