/*
 * Builds the shop scene from saved PlayerPrefs values and checks analytics reporting, credits
 * scrolling, the exit dialog, skill upgrade lists, recommended items and crystal slots. Shop
 * resets the engine, writes the given key/value pairs before the build so the build sees them, and
 * steps one frame so start-up code runs. Buttons are pressed through ShopScene.Tap, and list
 * contents are read back through Program.Items and the Rows helper.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ShopTests
{
    const float Frame = 1 / 30f;

    static ShopScene Shop(params (string key, int value)[] save)
    {
        Engine.Reset();
        foreach (var (key, value) in save) PlayerPrefs.SetInt(key, value);
        ShopScene scene = ShopScene.Build();
        Engine.Step(Frame);
        return scene;
    }

    /// <summary>
    /// First throws if no item has the given name. In the recommended list, where names repeat, it
    /// returns the earliest match.
    /// </summary>
    static BuyItemEvent Item(UIScrollList list, string id)
    {
        return Program.Items(list).First(i => i.name == id);
    }

    /// <summary>
    /// Each row becomes its child names joined by commas, for example "1,2" for a row holding
    /// skills 1 and 2.
    /// </summary>
    static string[] Rows(UIScrollList list)
    {
        return Enumerable.Range(0, list.Count).Select(r => string.Join(",", list.GetItem(r).transform.Cast<Transform>().Select(t => t.name))).ToArray();
    }

    [Fact]
    public void AnalyticsStartsOnceAndReportsEachEvent()
    {
        // Recorded messages survive between tests, so they are cleared before the scene is built.
        Umeng.Analytics.Sent.Clear();
        ShopScene scene = Shop(("Gate", 7), ("daycount", 3));
        // A second handler added later must be gone after one frame, leaving the scene's handler
        // as the instance.
        var second = new GameObject("Analytics2").AddComponent<AnalyticsEventHandler>();
        Engine.Step(Frame);
        Assert.Same(scene.Analytics, AnalyticsEventHandler.Instance);
        Assert.False(second);
        AnalyticsEventHandler a = AnalyticsEventHandler.Instance;
        // Level events carry the saved Gate 7 and the daily bonus carries daycount 3. DataDirty
        // maps 0 to coin and 1 to gem, and each purchase completion sends a pay record before its
        // event.
        a.StartLevel(); a.EndLevel(); a.FailLevel(); a.Revive(); a.GiveUp(); a.DataDirty(0); a.DataDirty(1); a.DailyBonus();
        a.PurchaseStart("com.game.two"); a.PurchaseComplete("com.game.two"); a.PurchaseComplete("com.game.gift"); a.PurchaseDiscountGoods();
        a.PurchaseCompleteByMobile(); a.Refund("x"); a.Language("en"); a.Evaluate(); a.Share();
        Assert.Equal(new[] { "start YOUR_UMENG_APP_KEY dorsano", "level start 7", "level finish 7", "level fail 7", "event revive 7", "event giveup 7",
            "event data_dirty coin", "event data_dirty gem", "event daily_bonus 3", "event com.game.two start",
            "pay 4.99 AppStore com.game.two 1 1", "event com.game.two complete", "pay 0 AppStore com.game.gift 1 1", "event com.game.gift complete",
            "pay 29.99 AppStore discountgoods 1 1", "event discount1", "event mobilepay", "event refund x", "event language en", "event evaluate", "event share" },
            Umeng.Analytics.Sent);
    }

    [Fact]
    public void CreditsScrollOnlyOnceStartedAndWrapAround()
    {
        ShopScene scene = Shop();
        Transform credits = scene.Credits.transform;
        // With ctime 0 the credits stay at -3918; with ctime 1 one frame moves them up by 3.
        Credits.ctime = 0;
        Engine.Step(Frame);
        Assert.Equal(-3918, credits.localPosition.y);
        Credits.ctime = 1;
        Engine.Step(Frame);
        Assert.Equal(-3915, credits.localPosition.y);
        // Placed past the top at 4918, they are back at -3915 after one frame.
        credits.localPosition = new Vector3(0, 4918, 0);
        Engine.Step(Frame);
        Assert.Equal(-3915, credits.localPosition.y);
        // Once deactivated they no longer move. ctime is static, so it is set back to 0 to avoid
        // carrying into other tests.
        scene.Credits.gameObject.SetActive(false);
        Engine.Step(Frame);
        Credits.ctime = 0;
        Assert.Equal(-3915, credits.localPosition.y);
    }

    [Fact]
    public void ExitDialogNoResumesTheGameAndYesQuits()
    {
        Shop();
        UIButton yes, no;
        ShopScene.ExitDialog(out yes, out no);
        // No restores time scale 1 and clears the tooltip flag at once, but the dialog object is
        // removed only on the next frame.
        ShopScene.Tap(no);
        Assert.Equal(1, Time.timeScale);
        Assert.False(ApplicationManager.Instance.isTooltipShow);
        Assert.True(GameObject.Find("ExitDialog"));
        Engine.Step(Frame);
        Assert.False(GameObject.Find("ExitDialog"));
        Assert.False(Application.quitRequested);
        ShopScene.ExitDialog(out yes, out no);
        ShopScene.Tap(yes);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void SkillListsShowEachTypeTwoToARowWithSavedLevelAndNextPrice()
    {
        // Each type fills rows two at a time in list order. A saved level shows as the count with
        // the next price: Slash at level 3 costs 40, and unsaved skill 2 shows level 1 at 30.
        ShopScene scene = Shop(("Skill_1", 3), ("Skill_8", 5));
        Assert.Equal(new[] { "1,2", "3" }, Rows(scene.Skills.listSword));
        Assert.Equal(new[] { "4,5" }, Rows(scene.Skills.listGlove));
        Assert.Equal(new[] { "8,7", "6,9" }, Rows(scene.Skills.listBlade));
        BuyItemEvent slash = Item(scene.Skills.listSword, "1");
        Assert.Equal(("Slash", "3", "40"), (slash.ItemName.text, slash.LblCount.text, slash.ItemPrice.text));
        Assert.Equal("Others/Texture/Skills/SKILL_SWORD_1", slash.ItemPic.renderer.material.mainTexture.name);
        BuyItemEvent unowned = Item(scene.Skills.listSword, "2");
        Assert.Equal(("1", "30"), (unowned.LblCount.text, unowned.ItemPrice.text));
        // Skill 8 saved at 5 is maxed, so its buy button is hidden and the max button is shown.
        BuyItemEvent max = Item(scene.Skills.listBlade, "8");
        Assert.Equal("Max", max.LblCount.text);
        Assert.False(max.btnBuy.gameObject.activeSelf);
        Assert.True(max.btnSkillMax.gameObject.activeSelf);
    }

    [Fact]
    public void TappingUpgradeSpendsTheShownPriceUpToMaxAndNothingWithTooFewStones()
    {
        ShopScene scene = Shop(("Stone", 100), ("Skill_1", 3));
        BuyItemEvent slash = Item(scene.Skills.listSword, "1");
        // With 100 stones, Slash goes from 3 to 4 for 40, leaving 60, then from 4 to 5 for 50,
        // leaving 10, and reaches max. Thrust needs 40, so that tap changes no stones, save,
        // labels or shine.
        ShopScene.Tap(slash.btnBuy);
        Assert.Equal((60, 4), (PlayerPrefs.GetInt("Stone"), PlayerPrefs.GetInt("Skill_1")));
        Assert.Equal(("4", "50"), (slash.LblCount.text, slash.ItemPrice.text));
        Assert.True(scene.Shop.SoundBuy.isPlaying);
        Assert.True(slash.shine.isPlaying);
        ShopScene.Tap(slash.btnBuy);
        Assert.Equal((10, 5), (PlayerPrefs.GetInt("Stone"), PlayerPrefs.GetInt("Skill_1")));
        Assert.False(slash.btnBuy.gameObject.activeSelf);
        Assert.True(slash.btnSkillMax.gameObject.activeSelf);
        BuyItemEvent thrust = Item(scene.Skills.listSword, "3");
        ShopScene.Tap(thrust.btnBuy);
        Assert.Equal(10, PlayerPrefs.GetInt("Stone"));
        Assert.False(PlayerPrefs.HasKey("Skill_3"));
        Assert.Equal(("1", "40"), (thrust.LblCount.text, thrust.ItemPrice.text));
        Assert.False(thrust.shine.isPlaying);
    }

    [Fact]
    public void TipYesUpgradesTheCurrentSkillAndNoHidesTheTip()
    {
        ShopScene scene = Shop(("Stone", 30));
        // Yes upgrades whichever item CurrentSkill holds: skill 2 from level 1 costs 30 of 30
        // stones and then shows 45. Either answer hides the tip.
        scene.Skills.CurrentSkill = Item(scene.Skills.listSword, "2");
        scene.Skills.Tip.SetActive(true);
        ShopScene.Tap(scene.TipYes);
        Assert.Equal((0, 2), (PlayerPrefs.GetInt("Stone"), PlayerPrefs.GetInt("Skill_2")));
        Assert.Equal(("2", "45"), (scene.Skills.CurrentSkill.LblCount.text, scene.Skills.CurrentSkill.ItemPrice.text));
        Assert.False(scene.Skills.Tip.activeSelf);
        scene.Skills.Tip.SetActive(true);
        ShopScene.Tap(scene.TipNo);
        Assert.False(scene.Skills.Tip.activeSelf);
    }

    [Fact]
    public void RecommendedItemsOfAGateAreListedThenScrolledInTurn()
    {
        ShopScene scene = Shop(("Weapon_103", 1), ("Crystal_3", 0));
        // The first "3" is the Moon Blade, priced in money, and the last is the Gold Crystal,
        // priced in stones. Only the first shows a buy button, since weapon 103 and crystal 3 both
        // have saved keys.
        scene.Floor.LoadGoodItem(1, 7);
        BuyItemEvent[] items = Program.Items(scene.Floor.list).ToArray();
        Assert.Equal(new[] { "3", "103", "3" }, items.Select(i => i.name));
        Assert.All(items, i => Assert.Equal("Recommended", i.LblTitle.text));
        Assert.Equal(("Moon Blade", "140", "2500"), (items[0].ItemName.text, items[0].LblDamageNum.text, items[0].ItemPrice.text));
        Assert.True(items[0].ImgMoney.gameObject.activeSelf);
        Assert.Equal(new[] { true, false, false }, items.Select(i => i.btnBuy.gameObject.activeSelf));
        Assert.Equal(("Gold Crystal", "100"), (items[2].ItemName.text, items[2].ItemPrice.text));
        Assert.True(items[2].ImgStone.gameObject.activeSelf);
        Assert.Equal("Others/Texture/Accessory/3", items[2].ItemPic.renderer.material.mainTexture.name);
        // Sampled every 90 frames, or 3 s, the scroll position reads 0, 0.5 and 1 and then wraps
        // to 0.
        float[] expected = { 0, 0.5f, 1, 0 };
        for (int turn = 0; turn < 4; turn++)
        {
            for (int f = 0; f < 90; f++) Engine.Step(Frame);
            Assert.Equal(expected[turn], scene.Floor.list.ScrollPosition);
        }
    }

    [Fact]
    public void RecommendedItemsFollowSceneTwosGateAndPriceInStonesWithoutCoins()
    {
        ShopScene scene = Shop();
        // Scene 2, gate 1 lists two items priced in stones with the money icon hidden. Scene 1,
        // gate 4 has none, so reloading empties the list.
        scene.Floor.LoadGoodItem(2, 1);
        BuyItemEvent[] items = Program.Items(scene.Floor.list).ToArray();
        Assert.Equal(new[] { "2", "102" }, items.Select(i => i.name));
        Assert.Equal(("Stone Fist", "30"), (items[0].ItemName.text, items[0].ItemPrice.text));
        Assert.True(items[0].ImgStone.gameObject.activeSelf);
        Assert.False(items[0].ImgMoney.gameObject.activeSelf);
        scene.Floor.LoadGoodItem(1, 4);
        Assert.Equal(0, scene.Floor.list.Count);
    }

    [Fact]
    public void CrystalSlotsLightTheWornCrystalsAndShowANewOne()
    {
        // Only crystal 1, saved as 1, lights its slot; crystal 2 saved as 0 stays dark, as does
        // unsaved crystal 3.
        ShopScene scene = Shop(("Crystal_1", 1), ("Crystal_2", 0));
        Assert.Equal(new[] { true, false, false }, scene.Crystals.slots.Select(s => s.activeSelf));
        // Showing crystal 3 lights the third slot, moves the effect onto it and plays the
        // particle.
        scene.Crystals.ShowCrystalSlot(3);
        Assert.Equal(new[] { true, false, true }, scene.Crystals.slots.Select(s => s.activeSelf));
        Assert.Equal(scene.Crystals.slots[2].transform.position, scene.Crystals.effectTrans.position);
        Assert.True(scene.Crystals.baoshiParticle.isPlaying);
    }
}
