/*
 * Builds the sword, glove and blade skill lists as two-column rows and handles skill upgrades.
 * Start loads the owned skill IDs and levels first, then SetItemList fills each list, where
 * unowned skills show level 1 and level 5 shows as Max. A tapped buy button reaches BuySkillEvent,
 * which stores that item in CurrentSkill and upgrades it; UpgradeSkill acts on the same
 * CurrentSkill. Each upgrade spends diamonds through ShopInit and refreshes the level label and
 * next price.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;

public class ControllerSkill : MonoBehaviour
{
    public UIScrollList listBlade;
    public UIScrollList listSword;
    public UIScrollList listGlove;

    public GameObject itemPrefab;
    public GameObject Tip;
    public BuyItemEvent CurrentSkill;

    /// <summary>
    /// skillIds and skillLevels run in parallel: an owned skill's ID and its level share an index.
    /// </summary>
    private ArrayList skillIds = new ArrayList();
    private ArrayList skillLevels = new ArrayList();

    void Start()
    {
        // Must run before the lists are built, since SetItemList reads skillIds and skillLevels.
        ShopData.Instance.GetMySkillList(out skillIds, out skillLevels);
        SetItemList(WeaponType.Sword, listSword);
        SetItemList(WeaponType.Glove, listGlove);
        SetItemList(WeaponType.Blade, listBlade);
    }

    void SetItemList(WeaponType type, UIScrollList list)
    {
        string[] descriptions;
        string[] skillInfo1;
        string[] skillInfo2;
        string[] ids;
        // names is returned with descriptions, infos and ids, and the loop reads ids and
        // descriptions at the same index as names.
        string[] names = ShopData.Instance.SkillNameList(type, out descriptions, out skillInfo1, out skillInfo2, out ids);
        list.ClearList(true);
        float posY = 0f;
        int point = 0;
        // Row count rounds up: 5 skills give 3 rows, the last holding one item after the break
        // below.
        for (int row = 0; row < (names.Length + 1) / 2; row++)
        {
            // For blades, positions 0 and 2 swap. With the swap back at the end of the column loop
            // the display order becomes 2, 1, 0, 3, 4 and so on.
            point = RePointBlade(type, point);
            GameObject container = new GameObject("BtnContainer");
            container.AddComponent("UIListItemContainer");
            for (int col = 0; col < 2; col++)
            {
                if (point == names.Length)
                {
                    break;
                }
                if (col == 1)
                {
                    posY = -70f;
                }
                else
                {
                    posY = 140f;
                }
                GameObject item = (GameObject)Instantiate(itemPrefab, new Vector3(0, posY, 0), Quaternion.identity);
                string level = "1";
                item.transform.parent = container.transform;
                BuyItemEvent skillItem = item.GetComponent<BuyItemEvent>();
                // Owned skills take their level from the parallel list; others keep the default
                // "1".
                if (skillIds.Contains(ids[point]))
                {
                    level = skillLevels[skillIds.IndexOf(ids[point])].ToString();
                }
                skillItem.ItemPic.renderer.material.mainTexture = Resources.Load("Others/Texture/Skills/" + names[point]) as Texture;
                // Levels are compared as strings with "5" as the cap, where the buy button gives
                // way to the max marker.
                if (level != "5")
                {
                    skillItem.LblBuy.Text = "Upgrade";
                    skillItem.LblCount.Text = level;
                    // The price shown is for the level after the current one.
                    skillItem.ItemPrice.Text = ShopData.Instance.GetSkillNextLevelPrice(ids[point], level).ToString();
                    skillItem.LblCount.gameObject.SetActive(true);
                    skillItem.btnBuy.data = level;
                    skillItem.btnBuy.AddInputDelegate(BuySkillEvent);
                }
                else
                {
                    skillItem.LblCount.Text = "Max";
                    skillItem.btnBuy.gameObject.SetActive(false);
                    skillItem.btnSkillMax.gameObject.SetActive(true);
                }
                item.transform.parent = container.transform;
                skillItem.ItemName.Text = Language.Get(names[point]);
                skillItem.textHandler.SetOneTextIndex(names[point]);
                // An empty descriptions array leaves the prefab's description text as it is.
                if (descriptions.Length > 0)
                {
                    skillItem.ItemDes.Text = descriptions[point];
                }
                // The skill ID becomes the object name, which the upgrade handlers read back as
                // CurrentSkill.name.
                item.name = ids[point];
                skillItem.ImgStone.gameObject.SetActive(true);
                // Undoes the blade swap so point keeps its real position: blade point 0 shows
                // skill 2, goes back to 0, then steps to 1.
                point = RePointBlade(type, point);
                point++;
            }
            list.AddItem(container);
        }
        list.SetSelectedItem(0);
    }

    /// <summary>
    /// Swaps 0 and 2 for blades only and returns every other value unchanged, so two calls give
    /// back the input.
    /// </summary>
    static int RePointBlade(WeaponType type, int count)
    {
        if (type == WeaponType.Blade)
        {
            if (count == 0)
            {
                count = 2;
            }
            else if (count == 2)
            {
                count = 0;
            }
        }
        return count;
    }

    public void TipUpgradeNo()
    {
        Tip.SetActive(false);
    }

    public void UpgradeSkill()
    {
        ShopInit.Instance.SoundBuy.Play();
        if (CurrentSkill != null)
        {
            Tip.gameObject.SetActive(false);
            string skillId = CurrentSkill.name;
            // Acts on the button label: "Buy" buys without spending here and relabels to Upgrade,
            // and any other label does nothing.
            switch (CurrentSkill.LblBuy.text)
            {
                case "Buy":
                    ShopInit.Instance.BuySkill(skillId);
                    CurrentSkill.LblBuy.Text = "Upgrade";
                    break;
                case "Upgrade":
                    upgradeskill(skillId);
                    break;
            }
        }
    }

    void upgradeskill(string skillid)
    {
        // The price is parsed from the label text; if ConsumeStone returns false nothing changes.
        if (ShopInit.Instance.ConsumeStone(int.Parse(CurrentSkill.ItemPrice.text)))
        {
            CurrentSkill.ShowShine();
            int level = ShopInit.Instance.UpgradeSkill(skillid);
            CurrentSkill.LblCount.Text = level.ToString();
            // At level 5 the item switches to its max state; otherwise, after reaching level 4 for
            // example, the label shows the price for the level after 4.
            if (level == 5)
            {
                CurrentSkill.btnBuy.gameObject.SetActive(false);
                CurrentSkill.btnSkillMax.gameObject.SetActive(true);
            }
            else
            {
                CurrentSkill.ItemPrice.Text = ShopData.Instance.GetSkillNextLevelPrice(skillid, level.ToString()).ToString();
            }
        }
    }

    void BuySkillEvent(ref POINTER_INFO ptr)
    {
        // Only taps act; other pointer events are ignored.
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            ShopInit.Instance.SoundBuy.Play();
            // The BuyItemEvent sits two levels above the tapped button object; if it is absent
            // nothing happens.
            CurrentSkill = ptr.targetObj.transform.parent.parent.GetComponent<BuyItemEvent>();
            if (CurrentSkill != null)
            {
                string skillId = CurrentSkill.name;
                // Only items labelled Upgrade are upgraded here, the label every non-max item gets
                // when the list is built.
                if (CurrentSkill.LblBuy.text == "Upgrade")
                {
                    upgradeskill(skillId);
                }
            }
        }
    }
}
