/*
 * Builds the battle scene's objects in code and reports the player's trigger contacts from
 * distance. Player must come first: it empties the trigger list and contact set and makes the
 * tagged player, the camera pivot that follows it and the EnemyManager, which Enemies and
 * CameraPivot then find by name. Fence and Swamp add (script, radius) pairs to the trigger list.
 * Step runs one engine frame, then calls OnTriggerEnter, OnTriggerStay or OnTriggerExit by
 * reflection on each registered script. The inside set carries from one Step to the next which
 * scripts already have the player within their radius.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part: what the battle scene and its prefabs hold in Unity, built in code, and the
/// trigger contacts that physics would report for the player.
/// </summary>
public static class BattleScene
{
    /// <summary>
    /// Each registered trigger script with the distance at which it counts as touching the player,
    /// in the order Step visits them.
    /// </summary>
    static readonly List<(MonoBehaviour script, float radius)> triggers = new List<(MonoBehaviour, float)>();
    /// <summary>
    /// The scripts that had the player within their radius at the last Step; HashSet.Add returning
    /// true is what marks an entry.
    /// </summary>
    static readonly HashSet<MonoBehaviour> inside = new HashSet<MonoBehaviour>();

    /// <summary>The player tagged Player, the camera pivot following it and the enemy manager.</summary>
    public static PlayerLogicManager Player(Vector3 at)
    {
        // Both collections are static and outlive a scene, so a new player starts with no triggers
        // and no contacts left over from the last phase.
        triggers.Clear();
        inside.Clear();
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = at;
        player.AddComponent<Collider>();
        var logic = player.AddComponent<PlayerLogicManager>();
        logic.HitPoint = 10000;
        logic.PlayerDamage = 500;
        new GameObject("CameraPivot").AddComponent<FollowTransform>().targetTransform = player.transform;
        new GameObject("EnemyManager").AddComponent<EnemyManager>();
        return logic;
    }

    public static EnemyManager Enemies()
    {
        return GameObject.Find("EnemyManager").GetComponent<EnemyManager>();
    }

    public static FollowTransform CameraPivot()
    {
        return GameObject.Find("CameraPivot").GetComponent<FollowTransform>();
    }

    /// <summary>One frame, then the player's trigger contacts: enter, stay and exit by distance.</summary>
    public static void Step(float seconds)
    {
        // The frame runs first, so the distances below use the positions the scripts reached in
        // this frame.
        Engine.Step(seconds);
        Collider player = PlayerLogicManager.Instance().GetComponent<Collider>();
        // The loop goes over a copy, so the list can change while a handler is being invoked
        // without breaking the enumeration.
        foreach (var (script, radius) in triggers.ToArray())
        {
            // A destroyed script tests false under Unity's bool operator and is passed over.
            if (!script) continue;
            bool within = Vector3.Distance(script.transform.position, player.transform.position) <= radius;
            // Example: for the swamp at (4,0,0) with radius 2, the first frame the player is at x
            // ≥ 2, Add succeeds and gives OnTriggerEnter. Later frames inside give OnTriggerStay.
            // The first frame outside, Remove succeeds and gives OnTriggerExit. After that, Remove
            // fails and the empty name matches no method.
            string call = within ? (inside.Add(script) ? "OnTriggerEnter" : "OnTriggerStay") : inside.Remove(script) ? "OnTriggerExit" : "";
            // GetMethod finds only public methods, so a script without a public method of that
            // name gets no call. The player's collider is the single argument.
            script.GetType().GetMethod(call)?.Invoke(script, new object[] { player });
        }
    }

    /// <summary>
    /// When prefab is true, the new object is also handed to Engine.Prefab; the prefab fields
    /// filled below take such objects.
    /// </summary>
    static GameObject Thing(string name, Vector3 at, bool prefab = false)
    {
        var thing = new GameObject(name);
        thing.transform.position = at;
        if (prefab) Engine.Prefab(thing);
        return thing;
    }

    /// <summary>
    /// The setup shared by both public builders: an Enemy-tagged object with a controller, an agent
    /// at speed 2, a 0.5 s die clip, attack distance 0.5 and a SpiderBlast prefab. This overload
    /// does not touch the enemy count.
    /// </summary>
    static ZibaozhizuAction Spider(string name, Vector3 at)
    {
        var spider = Thing(name, at);
        spider.tag = "Enemy";
        spider.AddComponent<CharacterController>();
        spider.AddComponent<NavMeshAgent>().speed = 2;
        spider.AddComponent<Animation>().clipLength["die"] = 0.5f;
        var action = spider.AddComponent<ZibaozhizuAction>();
        action._attackDistance = 0.5f;
        action.zibaoputong = Thing("SpiderBlast", Vector3.zero, true);
        return action;
    }

    /// <summary>An exploding spider in the scene, chasing within idleDistance.</summary>
    public static ZibaozhizuAction Spider(Vector3 at, float idleDistance)
    {
        var spider = Spider("zibaozhizhu", at);
        spider._idleDistance = idleDistance;
        spider.damage = 34;
        // The spider is placed directly rather than by a spawner, so it is counted here;
        // EnemyController.ReturnToPool takes it off again.
        Enemies()._curentEnemyCount++;
        return spider;
    }

    /// <summary>The spider boss with its summon (registered as Enemy/zibaozhizhu), bomb, blast and warning; the camera is on it.</summary>
    public static ZibaozhizuAction Boss(Vector3 at)
    {
        // The summon template is built with the uncounted overload and registered under the path
        // "Enemy/zibaozhizhu" rather than kept in a field.
        Engine.Prefab(Spider("zibaozhizhu", Vector3.zero).gameObject, "Enemy/zibaozhizhu");
        var boss = Spider("ZibaoBoss", at);
        boss._myType = EnemyStatic.EnemyType.BOSS;
        // The chained assignment gives both the current and the maximum hit points 10000,
        // replacing the base class default of 1000.
        boss._hitPoint = boss._hitPointMax = 10000;
        boss.damage = 300;
        boss._idleDistance = 15;
        boss._attackDistance = 1.5f;
        boss.specalEnemy = ShopScene.Child(boss.gameObject, "Body");
        boss.spwanbomb = ShopScene.Child(boss.gameObject, "BombPoint").transform;
        // The bomb point sits 1.5 above and 0.5 ahead of the boss in its local space.
        boss.spwanbomb.localPosition = new Vector3(0, 1.5f, 0.5f);
        boss.skillEffect11 = BombPrefab();
        boss.zibao = Thing("BossBlast", Vector3.zero, true);
        boss.zibaoyujing = Thing("BossWarning", Vector3.zero, true);
        var clips = boss.GetComponent<Animation>().clipLength;
        clips["birth"] = 3;
        // This replaces the 0.5 s die length that the shared builder set.
        clips["die"] = 1.5f;
        Enemies()._curentEnemyCount++;
        // This replaces the player as the pivot's target, which Player set.
        CameraPivot().targetTransform = boss.transform;
        return boss;
    }

    /// <summary>
    /// Each call builds a new bomb prefab with its own landing prefab. Bomb and Boss do not share
    /// one.
    /// </summary>
    static GameObject BombPrefab()
    {
        var bomb = Thing("Bomb", Vector3.zero, true);
        bomb.AddComponent<ZibaozhizhuBomb>().bombLuodi = Thing("BombLanding", Vector3.zero, true);
        return bomb;
    }

    public static ZibaozhizhuBomb Bomb(Vector3 at)
    {
        // Instantiate is cast because it returns an Object; the bomb is placed at the given point
        // with no rotation.
        return ((GameObject)Object.Instantiate(BombPrefab(), at, Quaternion.identity)).GetComponent<ZibaozhizhuBomb>();
    }

    /// <summary>The fence's trigger, whose father is the fence; it reacts within 1 unit.</summary>
    public static FenceManager Fence(Vector3 at)
    {
        // The FenceManager sits on the child "FenceTrigger", and its parent is the "Fence" object.
        // The child's local position is zero, so the 1-unit radius is measured from the fence's
        // own point.
        var fence = ShopScene.Part<FenceManager>(Thing("Fence", at), "FenceTrigger");
        fence.father = fence.transform.parent.gameObject;
        triggers.Add((fence, 1));
        return fence;
    }

    public static FuYouPao Turret(Vector3 at)
    {
        var turret = Thing("FuYouPao", at).AddComponent<FuYouPao>();
        turret.fuyoupaoAni = turret.gameObject.AddComponent<Animation>();
        turret.shootBullt = Thing("TurretBullet", Vector3.zero, true);
        ShopScene.Part<Sword>(turret.shootBullt, "Blade");
        turret.shootFire = Thing("TurretFire", Vector3.zero, true);
        return turret;
    }

    /// <summary>The swamp, 2 units across, with its slow effect, and its cure trigger beside it.</summary>
    public static zhaozehezi Swamp(Vector3 at, out Huifuyichangzhuangtai cure)
    {
        var swamp = Thing("Swamp", at).AddComponent<zhaozehezi>();
        swamp.jiashu = Thing("SlowEffect", Vector3.zero, true);
        // Registered before the cure, so on any frame Step reports the swamp first.
        triggers.Add((swamp, 2));
        // The cure stands 6 units along x from the swamp, outside its 2-unit radius, and has a
        // 0.5-unit radius of its own.
        cure = Thing("Cure", at + new Vector3(6, 0, 0)).AddComponent<Huifuyichangzhuangtai>();
        cure.oblero = swamp;
        triggers.Add((cure, 0.5f));
        return swamp;
    }

    public static JuxingzhizhuPoison_be PoisonPool(Vector3 at)
    {
        return Thing("PoisonPool", at).AddComponent<JuxingzhizhuPoison_be>();
    }

    public static JuxingzhizuQuan Ring(Vector3 at)
    {
        return Thing("Ring", at).AddComponent<JuxingzhizuQuan>();
    }

    /// <summary>The first flame segment, from a prefab whose penquan is itself.</summary>
    public static duyeshouhuoyanpenquan Flame(Vector3 at, IObjectEW aw)
    {
        var segment = Thing("Flame", Vector3.zero, true).AddComponent<duyeshouhuoyanpenquan>();
        // The prefab's penquan is its own object; aw is set on the instance only, not on the
        // prefab.
        segment.penquan = segment.gameObject;
        var flame = ((GameObject)Object.Instantiate(segment.gameObject, at, Quaternion.identity)).GetComponent<duyeshouhuoyanpenquan>();
        flame.aw = aw;
        return flame;
    }

    /// <summary>The spray with three movers, off until it turns them on.</summary>
    public static Shouhujushoupenquan Spray(Vector3 at)
    {
        var spray = Thing("Spray", at).AddComponent<Shouhujushoupenquan>();
        // Three children Mover0 to Mover2, each moving at 3 units a second once enabled; they
        // start disabled.
        spray.his = new MoveThis[3];
        for (int i = 0; i < 3; i++)
        {
            spray.his[i] = ShopScene.Part<MoveThis>(spray.gameObject, "Mover" + i);
            spray.his[i].speed = 3;
            spray.his[i].enabled = false;
        }
        return spray;
    }

    public static Jumpbullt JumpBullet(Vector3 at)
    {
        var bullet = Thing("JumpBullet", at).AddComponent<Jumpbullt>();
        // The bullet carries a Sword on a child named "Weapon", as the turret bullet does on
        // "Blade".
        ShopScene.Part<Sword>(bullet.gameObject, "Weapon");
        return bullet;
    }
}
