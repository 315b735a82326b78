/*
 * Builds the shop scene in code and hands its parts back through public fields. Build makes the
 * analytics handler, the ApplicationManager, the shop, the skill panel with three lists and a tip
 * whose buttons name controller methods, the recommend panel, three hidden crystal slots with
 * their particle, and the credits. ItemPrefab makes one item prefab, which both panels share. Tap
 * sends a button a TAP pointer event through its OnInput. Child and Part are the building blocks
 * used here and by BattleScene.
 */
using UnityEngine;

/// <summary>
/// The host's part: what the shop scene and its prefabs hold in Unity, built in code.
/// </summary>
public class ShopScene
{
    public AnalyticsEventHandler Analytics;
    public ShopInit Shop;
    public ControllerSkill Skills;
    public UIButton TipYes, TipNo;
    public ControllerFloor Floor;
    public CrystalSlotMgr Crystals;
    public Credits Credits;

    public static ShopScene Build()
    {
        var scene = new ShopScene();
        scene.Analytics = new GameObject("Analytics").AddComponent<AnalyticsEventHandler>();
        // Its Awake sets ApplicationManager.Instance, which ExitDialog writes its flag to.
        new GameObject("ApplicationManager").AddComponent<ApplicationManager>();
        scene.Shop = new GameObject("ShopInit").AddComponent<ShopInit>();
        scene.Shop.SoundBuy = scene.Shop.gameObject.AddComponent<AudioSource>();
        // One item prefab serves the skill panel and the recommend panel alike.
        GameObject item = ItemPrefab();

        scene.Skills = new GameObject("SkillPanel").AddComponent<ControllerSkill>();
        scene.Skills.listSword = Part<UIScrollList>(scene.Skills.gameObject, "ListSword");
        scene.Skills.listGlove = Part<UIScrollList>(scene.Skills.gameObject, "ListGlove");
        scene.Skills.listBlade = Part<UIScrollList>(scene.Skills.gameObject, "ListBlade");
        scene.Skills.itemPrefab = item;
        scene.Skills.Tip = Child(scene.Skills.gameObject, "Tip");
        scene.TipYes = Button(scene.Skills.Tip, "BtnYes", scene.Skills, "UpgradeSkill");
        scene.TipNo = Button(scene.Skills.Tip, "BtnNo", scene.Skills, "TipUpgradeNo");

        scene.Floor = new GameObject("RecommendPanel").AddComponent<ControllerFloor>();
        scene.Floor.list = Part<UIScrollList>(scene.Floor.gameObject, "List");
        scene.Floor.itemPrefab = item;

        scene.Crystals = new GameObject("CrystalSlots").AddComponent<CrystalSlotMgr>();
        scene.Crystals.slots = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            scene.Crystals.slots[i] = Child(scene.Crystals.gameObject, "Slot" + (i + 1));
            // The slots sit 1.5 apart along x, at 0, 1.5 and 3, and start hidden.
            scene.Crystals.slots[i].transform.localPosition = new Vector3(1.5f * i, 0, 0);
            scene.Crystals.slots[i].SetActive(false);
        }
        scene.Crystals.baoshiParticle = Part<ParticleSystem>(scene.Crystals.gameObject, "Effect");
        // effectTrans is the particle's own transform, so moving it moves the effect.
        scene.Crystals.effectTrans = scene.Crystals.baoshiParticle.transform;

        scene.Credits = new GameObject("Credits").AddComponent<Credits>();
        // The credits start 3918 units below their parent's origin.
        scene.Credits.transform.localPosition = new Vector3(0, -3918, 0);
        return scene;
    }

    /// <summary>
    /// The list item: BuyItemEvent with a child for each text and button, the picture with its renderer,
    /// the shine, and the buy button under a panel, two parents below the BuyItemEvent.
    /// </summary>
    static GameObject ItemPrefab()
    {
        var item = new GameObject("ItemPrefab");
        var buy = item.AddComponent<BuyItemEvent>();
        buy.textHandler = item.AddComponent<TextHandler>();
        // Every public SpriteText or UIButton field gets a child named after the field, holding
        // that component. For example, LblTitle gets a child "LblTitle". A field added with one of
        // these types is built too, and a renamed field renames its child.
        foreach (var field in typeof(BuyItemEvent).GetFields())
        {
            if (field.FieldType == typeof(SpriteText)) field.SetValue(buy, Part<SpriteText>(item, field.Name));
            if (field.FieldType == typeof(UIButton)) field.SetValue(buy, Part<UIButton>(item, field.Name));
        }
        // Program reads the picture's texture name through this renderer.
        buy.ItemPic.gameObject.AddComponent<Renderer>();
        buy.shine = Part<ParticleSystem>(item, "Shine");
        // The buy button moves under a BuyPanel child, which puts it two parents below the item.
        buy.btnBuy.transform.parent = Child(item, "BuyPanel").transform;
        // The max button starts hidden.
        buy.btnSkillMax.gameObject.SetActive(false);
        buy.LblBuy.Text = "Buy";
        buy.ItemDes.Text = "A skill of the chosen weapon.";
        Engine.Prefab(item);
        return item;
    }

    /// <summary>The exit dialog, as its opener shows it: the game paused and the tooltip flag up.</summary>
    public static ExitGame ExitDialog(out UIButton yes, out UIButton no)
    {
        var exit = Part<ExitGame>(new GameObject("ExitDialog"), "ExitPanel");
        yes = Button(exit.gameObject, "BtnYes", exit, "ClickYes");
        no = Button(exit.gameObject, "BtnNo", exit, "ClickNo");
        Time.timeScale = 0;
        ApplicationManager.Instance.isTooltipShow = true;
        return exit;
    }

    /// <summary>A tap, delivered through the button's input as EZ GUI delivers it.</summary>
    public static void Tap(UIButton button)
    {
        // The event's target is the tapped button itself.
        var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP, targetObj = button };
        button.OnInput(ref ptr);
    }

    static UIButton Button(GameObject parent, string name, MonoBehaviour script, string method)
    {
        var button = Part<UIButton>(parent, name);
        button.scriptWithMethodToInvoke = script;
        button.methodToInvoke = method;
        return button;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        return child;
    }

    public static T Part<T>(GameObject parent, string name) where T : Component
    {
        // A new child with the given name, carrying a new component of type T, which is returned.
        return Child(parent, name).AddComponent<T>();
    }
}
