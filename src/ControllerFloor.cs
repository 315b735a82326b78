/*
 * Fills one scroll list with recommended shop items for a stage, then cycles the view through them
 * on a timer. LoadGoodItem runs the weapon, gun and crystal loaders in that order, and each
 * appends at most one entry built from itemPrefab inside a new container object. The gun loader
 * starts repeated calls to ScrollRecomm, which reads hasgun and hascrystal to know which positions
 * exist. Coin price is shown unless it is zero, in which case the diamond price and icon are used.
 */
using System;
using System.Linq;
using UnityEngine;

public class ControllerFloor : MonoBehaviour
{
    public UIScrollList list;
    public GameObject itemPrefab;

    private bool hasgun = false;
    private bool hascrystal = false;

    int index;

    /// <summary>
    /// index is the list position to show next: 0, then 1 if a gun was added, then the crystal's
    /// position (2 after a gun, else 1) if a crystal was added, then back to 0.
    /// </summary>
    void ScrollRecomm()
    {
        // With neither gun nor crystal, the first call scrolls to 0 and sets index 1, after which
        // no branch matches and later calls do nothing.
        if (index == 0)
        {
            list.ScrollToItem(0, 3f);
            index = 1;
            return;
        }
        // With a gun and a crystal the cycle is 0, 1, 2, 0; with a gun only it is 0, 1, 0.
        if (hasgun && index == 1)
        {
            list.ScrollToItem(index, 3f);
            if (hascrystal)
            {
                index = 2;
            }
            else
            {
                index = 0;
            }
            return;
        }
        // Catches index 2 after the gun branch, or index 1 when there is no gun, so a crystal-only
        // list cycles 0, 1, 0.
        if (hascrystal && index >= 1)
        {
            list.ScrollToItem(index, 3f);
            index = 0;
            return;
        }
    }

    public void LoadGoodWeapon(int scene,int gate)
    {
        // Scene 2 uses the same lookup with gates shifted by 10, so scene 2 gate 1 asks for entry
        // 11; the gun and crystal loaders shift the same way.
        if (scene == 2)
        {
            gate = gate + 10;
        }
        // Clearing here also drops entries left from any earlier load.
        list.ClearList(true);
        WeaponData weapon = ShopData.Instance.GetRecommWeapon(gate);
        // An ID of 0 or less means no recommendation for this gate, leaving the list empty.
        if (weapon.ID > 0)
        {

            GameObject obj = new GameObject("GateContainer");
            obj.AddComponent("UIListItemContainer");
            GameObject item = (GameObject)Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
            BuyItemEvent upgradeItem = item.GetComponent<BuyItemEvent>();
            upgradeItem.LblTitle.Text = Language.Get("RECOMMEND");
            upgradeItem.ItemName.Text = Language.Get(weapon.Name);
            upgradeItem.textHandler.SetOneTextIndex(weapon.Name);
            upgradeItem.IndexName = weapon.Name;
            upgradeItem.LblDamageNum.Text = weapon.BaseDamage.ToString();
            upgradeItem.LblDamage.Text = "ATK : ";
            // A zero coin price marks a diamond-only item, so the diamond price and icon replace
            // the coin ones.
            if (weapon.CoinPrice == 0)
            {
                upgradeItem.ItemPrice.Text = weapon.StonePrice.ToString();
                upgradeItem.ImgStone.gameObject.SetActive(true);
                upgradeItem.ImgMoney.gameObject.SetActive(false);
            }
            else
            {
                upgradeItem.ItemPrice.Text = weapon.CoinPrice.ToString();
                upgradeItem.ImgStone.gameObject.SetActive(false);
                upgradeItem.ImgMoney.gameObject.SetActive(true);
            }
            upgradeItem.ItemType = EqItemType.Weapon;
            // The texture is found by weapon name in the Weapons resource folder; Resources.Load
            // returns null when no such file exists.
            upgradeItem.ItemPic.renderer.material.mainTexture = Resources.Load("Others/Texture/Weapons/" + upgradeItem.IndexName) as Texture;//路径
            item.name = weapon.ID.ToString();
            upgradeItem.btnBuy.data = weapon.WeaponType;
            item.transform.parent = obj.transform;
            // Owned items stay listed but lose their buy button.
            if (weapon.IsMine)
            {
                upgradeItem.btnBuy.gameObject.SetActive(false);
            }
            list.AddItem(obj);
            // Only the weapon path selects an item, so with no weapon nothing is preselected.
            list.SetSelectedItem(0);
        }
    }

    public void LoadGoodGun(int scene,int gate)
    {
        if (scene == 2)
        {
            gate = gate + 10;
        }
        WeaponData gun = ShopData.Instance.GetRecommGun(gate);
        if (gun.ID > 0)
        {
            // Tells ScrollRecomm that a gun entry exists.
            hasgun = true;
            GameObject obj = new GameObject("GateContainer");
            obj.AddComponent("UIListItemContainer");
            GameObject item = (GameObject)Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
            BuyItemEvent upgradeItem = item.GetComponent<BuyItemEvent>();
            upgradeItem.LblTitle.Text = Language.Get("RECOMMEND");
            upgradeItem.ItemName.Text = Language.Get(gun.Name);
            upgradeItem.textHandler.SetOneTextIndex(gun.Name);
            upgradeItem.IndexName = gun.Name;
            upgradeItem.LblDamageNum.Text = gun.BaseDamage.ToString();
            upgradeItem.LblDamage.Text = "ATK: ";
            if (gun.CoinPrice == 0)
            {
                upgradeItem.ItemPrice.Text = gun.StonePrice.ToString();
                upgradeItem.ImgStone.gameObject.SetActive(true);
                upgradeItem.ImgMoney.gameObject.SetActive(false);
            }
            else
            {
                upgradeItem.ItemPrice.Text = gun.CoinPrice.ToString();
                upgradeItem.ImgStone.gameObject.SetActive(false);
                upgradeItem.ImgMoney.gameObject.SetActive(true);
            }
            upgradeItem.ItemType = EqItemType.Gun;
            upgradeItem.ItemPic.renderer.material.mainTexture = Resources.Load("Others/Texture/Guns/" + upgradeItem.IndexName) as Texture;//路径
            item.name = gun.ID.ToString();
            upgradeItem.btnBuy.data = gun.WeaponType;
            item.transform.parent = obj.transform;
            if (gun.IsMine)
            {
                upgradeItem.btnBuy.gameObject.SetActive(false);
            }
            list.AddItem(obj);
        }
        // Scheduled even when no gun was added; the first call comes one second later, after
        // LoadGoodCrystal has set hascrystal.
        InvokeRepeating("ScrollRecomm", 1F, 3f);
    }

    public void LoadGoodCrystal(int scene,int gate)
    {
        if (scene == 2)
        {
            gate = gate + 10;
        }
        // Only gates 3, 5 and 7 after the shift add a crystal: gate 5 outside scene 2 adds
        // ACCESSORY_2 for 70 diamonds, while scene 2 gate 5 becomes 15 and adds nothing.
        if(gate==3)
        {
            hascrystal = true;
            AddAccessory("ACCESSORY_1", "1", "HP", "400", "40");
        }
        if(gate==5)
        {
            hascrystal = true;
            AddAccessory("ACCESSORY_2", "2", "HP", "700", "70");
        }
        if (gate == 7)
        {
            hascrystal = true;
            AddAccessory("ACCESSORY_3", "3", "HP", "1000", "100");
        }
    }

    /// <summary>
    /// Builds a diamond-priced crystal entry from strings: damage is the label text, damagenum its
    /// value, stone the price, and id names the object, picks the texture and is parsed for the
    /// ownership check.
    /// </summary>
    private void AddAccessory(string aname,string id,string damage, string damagenum,string stone)
    {
        GameObject obj = new GameObject("GateContainer");
        obj.AddComponent("UIListItemContainer");
        GameObject item = (GameObject)Instantiate(itemPrefab, Vector3.zero, Quaternion.identity);
        BuyItemEvent upgradeItem = item.GetComponent<BuyItemEvent>();
        upgradeItem.LblTitle.Text = Language.Get("RECOMMEND");
        upgradeItem.ItemName.Text = Language.Get(aname);
        upgradeItem.textHandler.SetOneTextIndex(aname);
        upgradeItem.LblDamageNum.Text = damagenum;
        upgradeItem.LblDamage.Text = damage;
        upgradeItem.ItemPrice.Text = stone;
        upgradeItem.ImgStone.gameObject.SetActive(true);
        upgradeItem.ImgMoney.gameObject.SetActive(false);
        upgradeItem.ItemType = EqItemType.Crystal;
        upgradeItem.ItemPic.renderer.material.mainTexture = Resources.Load("Others/Texture/Accessory/" + id) as Texture;//路径
        item.name = id;
        // Crystal entries pass "0" as button data and accessory type 0 instead of a weapon type.
        upgradeItem.btnBuy.data = "0";
        upgradeItem.accessoryType = 0;
        item.transform.parent = obj.transform;
        // id must parse as an integer; exactly one owned crystal with that ID hides the buy
        // button.
        if(ShopData.Instance.GetMyCrystalList().Where(c => c.CrystalID == int.Parse(id)).Count() == 1)
        {
            upgradeItem.btnBuy.gameObject.SetActive(false);
        }
        list.AddItem(obj);
        
    }

    /// <summary>
    /// The weapon loader clears the list, so this order is required.
    /// </summary>
    internal void LoadGoodItem(int scene,int gate)
    {
       LoadGoodWeapon(scene,gate);
       LoadGoodGun(scene,gate);
       LoadGoodCrystal(scene,gate);
    }
}
