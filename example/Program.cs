/*
 * Entry point: the first argument picks the shop or the battle run, and any other value prints
 * usage and returns 1. Shop writes a save into PlayerPrefs, builds ShopScene, steps frames, taps
 * its buttons through ShopScene.Tap and prints the results. Battle runs phases; Phase resets the
 * engine and the static fields player, seen and last and makes a new player, and must come before
 * any Run. Run moves the player, steps BattleScene, then prints new root objects, destroyed root
 * objects and a state line whenever that line changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the shop or the battle scene in code, runs frames at 30 a second and prints
/// what the game's scripts do. Every number printed is read back from the scripts' objects.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is 1/30 of a second, about 0.0333 s.
    /// </summary>
    const float Frame = 1 / 30f;

    public static int Main(string[] args)
    {
        // With no argument the scene is empty, which matches neither name and falls through to
        // usage.
        string scene = args.Length > 0 ? args[0] : "";
        if (scene == "shop") Shop();
        else if (scene == "battle") Battle();
        else
        {
            Console.WriteLine("usage: dotnet run --project example -- shop|battle");
            return 1;
        }
        return 0;
    }

    static void Shop()
    {
        Engine.Reset();
        // The player's save, as earlier play left it.
        PlayerPrefs.SetInt("Gate", 7);
        PlayerPrefs.SetInt("daycount", 3);
        // Stones pay for skill levels. By ShopData's table, skill 1 at level 3 has its next level
        // at 10 × 4 = 40 stones.
        PlayerPrefs.SetInt("Stone", 120);
        PlayerPrefs.SetInt("Skill_1", 3);
        PlayerPrefs.SetInt("Skill_5", 4);
        PlayerPrefs.SetInt("Skill_8", 5);
        PlayerPrefs.SetInt("Crystal_1", 1);
        // Crystal 1 is owned and worn and crystal 3 owned but not worn. There is no key for
        // crystal 2, so GetMyCrystalList returns only crystals 1 and 3.
        PlayerPrefs.SetInt("Crystal_3", 0);
        // Only the key's presence counts for ownership. Gun 103 is what ShopData recommends at
        // gate 7, beside weapon 3, which the save lacks.
        PlayerPrefs.SetInt("Weapon_103", 1);
        ShopScene scene = ShopScene.Build();
        Console.WriteLine("-- Analytics (lines the Umeng stand-in received)");
        Engine.Step(Frame);
        AnalyticsEventHandler a = AnalyticsEventHandler.Instance;
        a.StartLevel(); a.EndLevel(); a.FailLevel(); a.Revive(); a.GiveUp();
        a.DataDirty(0); a.DataDirty(1); a.DailyBonus();
        a.PurchaseStart("com.game.two"); a.PurchaseComplete("com.game.two"); a.PurchaseComplete("com.game.gift");
        a.PurchaseDiscountGoods(); a.PurchaseCompleteByMobile(); a.Refund("com.game.two");
        a.Language("en"); a.Evaluate(); a.Share();

        Console.WriteLine("-- Skill lists");
        PrintSkills("Sword", scene.Skills.listSword);
        PrintSkills("Glove", scene.Skills.listGlove);
        PrintSkills("Blade", scene.Skills.listBlade);
        // By ShopData's table, skill 1's next two levels cost 40 and then 50 stones. Skill 3 has
        // no Skill_ key in the save.
        Upgrade(scene, "1");
        Upgrade(scene, "1");
        Upgrade(scene, "3");
        Console.WriteLine("tip shown for skill 2, then its yes:");
        // The tip needs a current skill and must be showing before Yes is tapped; Yes was wired to
        // the controller's UpgradeSkill in ShopScene.Build.
        scene.Skills.CurrentSkill = Items(scene.Skills.listSword).First(i => i.name == "2");
        scene.Skills.Tip.SetActive(true);
        ShopScene.Tap(scene.TipYes);
        PrintSkills("Sword", scene.Skills.listSword);
        Console.WriteLine($"stones {PlayerPrefs.GetInt("Stone")}, tip shown {scene.Skills.Tip.activeSelf}");

        Console.WriteLine("-- Recommended items of scene 1, gate 7");
        scene.Floor.LoadGoodItem(1, 7);
        Engine.Step(Frame);
        foreach (BuyItemEvent i in Items(scene.Floor.list))
            Console.WriteLine($"{i.LblTitle.text}: #{i.name} {i.ItemName.text}, {i.LblDamage.text}{i.LblDamageNum.text}, price {i.ItemPrice.text} "
                + $"{(i.ImgStone.gameObject.activeSelf ? "stones" : "coins")}, {(i.btnBuy.gameObject.activeSelf ? "buy shown" : "owned")}, picture {i.ItemPic.renderer.material.mainTexture.name}");
        // 330 frames, or 11 s. The line prints when f % 90 == 60, at frames 60, 150, 240 and 330,
        // that is at 2.0, 5.0, 8.0 and 11.0 s.
        for (int f = 1; f <= 11 * 30; f++)
        {
            Engine.Step(Frame);
            if (f % 90 == 60) Console.WriteLine($"{f * Frame:0.0}s after loading: scroll position {scene.Floor.list.ScrollPosition:0.0}");
        }

        Console.WriteLine("-- Crystal slots");
        Console.WriteLine("lit at start: " + LitSlots(scene));
        scene.Crystals.ShowCrystalSlot(2);
        Console.WriteLine($"after ShowCrystalSlot(2): {LitSlots(scene)}, effect at {scene.Crystals.effectTrans.position}, particles playing {scene.Crystals.baoshiParticle.isPlaying}");

        Console.WriteLine("-- Credits");
        Credits.ctime = Time.timeSinceLevelLoad;
        for (int f = 0; f < 3; f++)
        {
            Engine.Step(Frame);
            Console.WriteLine($"credits y {scene.Credits.transform.localPosition.y}");
        }

        Console.WriteLine("-- Exit dialog");
        UIButton yes, no;
        // ExitDialog leaves timeScale at 0 and the tooltip flag set, as the game's opener would.
        ExitGame exit = ShopScene.ExitDialog(out yes, out no);
        Console.WriteLine($"shown: timeScale {Time.timeScale}, tooltip {ApplicationManager.Instance.isTooltipShow}; tap No");
        ShopScene.Tap(no);
        Engine.Step(Frame);
        Console.WriteLine($"timeScale {Time.timeScale}, tooltip {ApplicationManager.Instance.isTooltipShow}, dialog there {GameObject.Find("ExitDialog") != null}");
        // A second dialog is built because the first was answered No.
        ShopScene.ExitDialog(out yes, out no);
        int frames = 0;
        // The loop ends only when the engine reports a quit request, so it depends on the Yes
        // tapped at frame 10 leading to one.
        while (!Application.quitRequested)
        {
            Engine.Step(Frame);
            if (++frames == 10) ShopScene.Tap(yes);
        }
        Console.WriteLine($"shown again; Yes at frame 10 asked to quit, and the frame loop ended after frame {frames}");
    }

    /// <summary>
    /// Each row of a list holds several items as children. The method yields the BuyItemEvent of
    /// every child, row by row, and yields null for a child without one.
    /// </summary>
    public static IEnumerable<BuyItemEvent> Items(UIScrollList list)
    {
        for (int row = 0; row < list.Count; row++)
            foreach (Transform item in list.GetItem(row).transform)
                yield return item.GetComponent<BuyItemEvent>();
    }

    static void PrintSkills(string title, UIScrollList list)
    {
        Console.WriteLine($"{title}: {list.Count} rows");
        for (int row = 0; row < list.Count; row++)
            Console.WriteLine("  " + string.Join(" | ", list.GetItem(row).transform.Cast<Transform>().Select(t => t.GetComponent<BuyItemEvent>())
                .Select(i => $"#{i.name} {i.ItemName.text} level {i.LblCount.text}" + (i.btnBuy.gameObject.activeSelf ? $", next {i.ItemPrice.text} stones" : ""))));
    }

    static void Upgrade(ShopScene scene, string id)
    {
        // First throws InvalidOperationException when no sword item has that name.
        BuyItemEvent item = Items(scene.Skills.listSword).First(i => i.name == id);
        int before = PlayerPrefs.GetInt("Stone");
        ShopScene.Tap(item.btnBuy);
        Console.WriteLine($"tap upgrade #{id}: stones {before} -> {PlayerPrefs.GetInt("Stone")}, level {item.LblCount.text}, max shown {item.btnSkillMax.gameObject.activeSelf}"
            + (item.btnBuy.gameObject.activeSelf ? $", next {item.ItemPrice.text}" : ", button hidden") + $", shine {item.shine.isPlaying}");
    }

    static string LitSlots(ShopScene scene)
    {
        // The names of the active slots, comma-separated; the result is empty when none is active.
        return string.Join(", ", scene.Crystals.slots.Where(s => s.activeSelf).Select(s => s.name));
    }

    /// <summary>
    /// State shared by Phase and Run. seen holds the objects already reported; last holds the last
    /// printed state line and is null until the first Run of a phase.
    /// </summary>
    static PlayerLogicManager player;
    static readonly HashSet<GameObject> seen = new HashSet<GameObject>();
    static string last;

    static void Battle()
    {
        Phase("Spider boss: birth, summons, bombs, laughs; then its death");
        ZibaozhizuAction boss = BattleScene.Boss(new Vector3(0, 0, 6));
        Run(46, boss);
        Console.WriteLine("boss HP set to 0, as the player's blows would");
        // The boss is given zero hit points directly before the next frames run.
        boss._hitPoint = 0;
        Run(6, boss);

        Phase("Fence: a spider entering, then the player");
        ZibaozhizuAction spider = BattleScene.Spider(new Vector3(12, 0, 0), 5);
        FenceManager fence = BattleScene.Fence(new Vector3(0, 0, 3));
        // BattleScene.Step reports contacts only for the player, so the fence's enter handler is
        // called directly with the spider's collider.
        fence.OnTriggerEnter(spider.GetComponent<Collider>());
        Console.WriteLine($"after the spider: spider idle distance {spider._idleDistance}, fence there {GameObject.Find("Fence") != null}");
        // The fence stands 3 units away; at 3 units a second the player reaches its 1-unit radius
        // after about 0.67 s.
        Run(1.5f, null, new Vector3(0, 0, 3));
        Console.WriteLine($"after the player: spider idle distance {spider._idleDistance}, fence there {GameObject.Find("Fence") != null}");

        Phase("Companion turret");
        // A second spider with idle distance 0, 5 units past the turret.
        BattleScene.Spider(new Vector3(6, 0, 0), 0);
        FuYouPao turret = BattleScene.Turret(new Vector3(1, 0, 0));
        Run(2.2f);
        Console.WriteLine($"bullet damage {GameObject.Find("TurretBullet(Clone)").GetComponentInChildren<Sword>().Damage}");
        Console.WriteLine("the player walks to (-8, 0, 0)");
        Run(3, null, new Vector3(-8, 0, 0));
        Console.WriteLine($"turret at {turret.transform.position}");
        Run(16);

        Phase("Swamp and its cure");
        Huifuyichangzhuangtai cure;
        BattleScene.Swamp(new Vector3(4, 0, 0), out cure);
        Console.WriteLine("the player walks in, stays, leaves and waits");
        // From x = 0 the player is within the swamp's 2-unit radius at x ≥ 2, after about 0.67 s,
        // and reaches its centre after about 1.33 s.
        Run(2.5f, null, new Vector3(4, 0, 0));
        // One second toward the origin moves the player 3 units, from x = 4 to x = 1. That is 3
        // units from the swamp, outside its radius, so the next Step gives OnTriggerExit.
        Run(1, null, Vector3.zero);
        Run(4);
        Console.WriteLine("in again, out, and in again within 3 s");
        Run(1, null, new Vector3(4, 0, 0));
        Run(1, null, Vector3.zero);
        Run(1);
        Run(1, null, new Vector3(4, 0, 0));
        Console.WriteLine("the player walks to the cure");
        // The player moves from x = 4 toward the cure at x = 10. The 6 units take 2 s, inside the
        // 2.5 s run.
        Run(2.5f, null, cure.transform.position);

        Phase("Poison pool");
        BattleScene.PoisonPool(new Vector3(1, 0, 0));
        Run(3);
        Console.WriteLine("the player walks away");
        Run(1, null, new Vector3(-3, 0, 0));
        Run(7);

        Phase("Homing ring, bomb, flame chain, spray, jump bullet");
        JuxingzhizuQuan ring = BattleScene.Ring(new Vector3(8, 0, 0));
        BattleScene.Bomb(new Vector3(0, 3, 7));
        // The flame's aw is a spider 10 units beyond it with idle distance 0.
        BattleScene.Flame(new Vector3(0, 0, 2), BattleScene.Spider(new Vector3(0, 0, 12), 0));
        Shouhujushoupenquan spray = BattleScene.Spray(new Vector3(0, 0, -3));
        Jumpbullt bullet = BattleScene.JumpBullet(new Vector3(2, 0, 0));
        Run(0.5f);
        Console.WriteLine($"ring at {ring.transform.position}, movers at {spray.his[0].transform.position}, jump bullet's owner {bullet.GetComponentInChildren<WeaponBase>().Owner.name}");
        Run(1);
        // First throws InvalidOperationException if no object carries a flame segment.
        duyeshouhuoyanpenquan segment = Engine.Objects.Select(o => o.GetComponent<duyeshouhuoyanpenquan>()).First(f => f != null);
        Console.WriteLine($"ring at {ring.transform.position}, movers at {spray.his[0].transform.position}, flame segment {segment.idex} handed on {((EnemyController)segment.aw).name}");
        Run(4);
    }

    static void Phase(string title)
    {
        Console.WriteLine("-- " + title);
        // The reset comes before the player is made, so each phase starts with its own player,
        // pivot and enemy manager.
        Engine.Reset();
        seen.Clear();
        // A null last makes the next Run take every current object into seen, so the phase's
        // starting scene is not printed as spawned.
        last = null;
        player = BattleScene.Player(Vector3.zero);
    }

    /// <summary>Runs frames, the player walking toward walkTo at 3 a second, and prints each change.</summary>
    static void Run(float seconds, ZibaozhizuAction boss = null, Vector3? walkTo = null)
    {
        // Only the first Run of a phase does this. Objects made between later Runs are printed as
        // new on the next frame.
        if (last == null) seen.UnionWith(Engine.Objects);
        for (float t = 0; t < seconds; t += Frame)
        {
            // The walk moves 3 × Frame = 0.1 units a frame, whatever the player's speed field
            // says.
            if (walkTo.HasValue) player.transform.position = Vector3.MoveTowards(player.transform.position, walkTo.Value, 3 * Frame);
            BattleScene.Step(Frame);
            // seen.Add is true only for objects not seen before. ToList runs it once, so each
            // object counts as new only on one frame.
            List<GameObject> spawned = Engine.Objects.Where(o => seen.Add(o)).ToList();
            // Only new objects whose parent is not new as well are printed, so a spawned object's
            // children do not get lines of their own.
            foreach (GameObject o in spawned.Where(o => o.transform.parent is null || !spawned.Contains(o.transform.parent.gameObject)))
                Console.WriteLine($"{Time.timeSinceLevelLoad,6:0.00}s + {o.name} at {o.transform.position}");
            // A destroyed object tests false under Unity's bool operator. The `is null` test is a
            // plain reference check, so only destroyed root objects are printed.
            foreach (GameObject o in seen.Where(o => !o && o.transform.parent is null)) Console.WriteLine($"{Time.timeSinceLevelLoad,6:0.00}s - {o.name}");
            // Removing destroyed objects means each one is reported as gone only once.
            seen.RemoveWhere(o => !o);
            string state = $"player HP {player.HitPoint}, speed {player.speed}, shoot speed {player.shootspeed}, enemies {BattleScene.Enemies()._curentEnemyCount}, "
                + $"camera on {BattleScene.CameraPivot().targetTransform.name}, timeScale {Time.timeScale}" + (boss != null ? $", boss {boss._enemyState}" : "");
            // The assignment inside the interpolation records the new state, so an unchanged state
            // prints nothing on the following frames.
            if (state != last) Console.WriteLine($"{Time.timeSinceLevelLoad,6:0.00}s {last = state}");
        }
    }
}
