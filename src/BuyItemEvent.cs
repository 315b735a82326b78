/*
 * Holds the parts of one shop list item; ShopScene.ItemPrefab fills its text and button fields
 * through reflection, and ShowShine plays the item's shine particle.
 */
using UnityEngine;

/// <summary>
/// The parts of one shop list item, which ControllerFloor and ControllerSkill fill.
/// </summary>
public class BuyItemEvent : MonoBehaviour
{
    /// <summary>
    /// Each SpriteText and UIButton field names the child object that holds it.
    /// </summary>
    public SpriteText LblTitle;
    public SpriteText ItemName;
    public SpriteText ItemDes;
    public SpriteText LblDamage;
    public SpriteText LblDamageNum;
    public SpriteText ItemPrice;
    public SpriteText LblBuy;
    public SpriteText LblCount;
    public UIButton ItemPic;
    public UIButton ImgStone;
    public UIButton ImgMoney;
    public UIButton btnBuy;
    public UIButton btnSkillMax;
    public ParticleSystem shine;
    public TextHandler textHandler;
    public string IndexName;
    public EqItemType ItemType;
    public int accessoryType;

    public void ShowShine()
    {
        shine.Play();
    }
}
