/*
 * Drives battle scenes frame by frame and checks boss, spider, turret, hazard and projectile
 * behaviour against timings, positions and stats. Each test calls Battle first to reset the shared
 * static engine and place the player at the origin, then spawns actors through BattleScene and
 * advances time with Step or Run at a fixed 1/30 s frame. Assertions read back what the scene
 * exposes: active objects found by clone name, the camera pivot's target, the enemy counter and
 * player fields. Because the engine state is static, nothing may be spawned before Reset runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Run steps in these units, so elapsed time can overshoot the requested seconds by up to one
    /// frame, which is why the timing checks below use ranges.
    /// </summary>
    const float Frame = 1 / 30f;

    /// <summary>
    /// Reset comes before the player is spawned, so objects from an earlier test cannot leak in.
    /// </summary>
    static PlayerLogicManager Battle()
    {
        Engine.Reset();
        return BattleScene.Player(Vector3.zero);
    }

    /// <summary>
    /// Steps while the accumulated time is below seconds, so the count is about seconds / Frame
    /// rounded up; for example, Run(3) takes about 90 steps.
    /// </summary>
    static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame) BattleScene.Step(Frame);
    }

    /// <summary>
    /// Matches exact names, so instantiated prefabs must be looked up with the "(Clone)" suffix.
    /// Inactive objects, such as pooled ones, are left out.
    /// </summary>
    static GameObject[] Named(string name)
    {
        return Engine.Objects.Where(o => o.name == name && o.activeSelf).ToArray();
    }

    /// <summary>
    /// Returns whatever the camera pivot currently follows, so tests can check which actor has the
    /// camera's focus.
    /// </summary>
    static Transform Camera()
    {
        return BattleScene.CameraPivot().targetTransform;
    }

    /// <summary>
    /// The boss alone counts as 1, and the summon tests wait on that value changing.
    /// </summary>
    static int EnemyCount()
    {
        return BattleScene.Enemies()._curentEnemyCount;
    }

    [Fact]
    public void SpiderBossSummonsFourSpidersAfterTwentySecondsAndThrowsBombs()
    {
        PlayerLogicManager player = Battle();
        ZibaozhizuAction boss = BattleScene.Boss(new Vector3(0, 0, 6));
        // Just after spawning, the boss is in its birth state with the camera on it. Three seconds
        // later, focus is back on the player.
        Run(0.1f);
        Assert.Equal(EnemyStatic.EState.BIRTH, boss._enemyState);
        Assert.Same(boss.transform, Camera());
        Run(3);
        Assert.Same(player.transform, Camera());
        // A single step after the player moves must bring the pivot to the player's new position.
        player.transform.position = new Vector3(1, 0, 0);
        BattleScene.Step(Frame);
        Assert.Equal(player.transform.position, BattleScene.CameraPivot().transform.position);
        // A bomb can appear and vanish before the summon, so its presence is latched on every
        // frame until the enemy count changes.
        bool bombed = false;
        while (EnemyCount() == 1)
        {
            BattleScene.Step(Frame);
            bombed |= Named("Bomb(Clone)").Length > 0;
        }
        Assert.True(bombed);
        // At full health, the first summon lands about 20 s in, and the boss plus four spiders
        // brings the count to 5.
        Assert.InRange(Time.timeSinceLevelLoad, 20, 21.5f);
        Assert.Equal(5, EnemyCount());
        ZibaozhizuAction[] spiders = Named("zibaozhizhu(Clone)").Select(o => o.GetComponent<ZibaozhizuAction>()).ToArray();
        Assert.Equal(4, spiders.Length);
        // Every summoned spider must carry exactly these stats, including the idle distance of
        // 1000 that the fence also assigns.
        Assert.All(spiders, s => Assert.Equal((1125, 1125, 35, 34, 1000f, EnemyStatic.EnemyType.NORMAL), (s._hitPoint, s._hitPointMax, s.exp, s.damage, s._idleDistance, s._myType)));
        // One spider must sit at the offset (-1, 0.2, -1) from the boss; the other spiders'
        // positions are not pinned.
        Assert.Contains(spiders, s => Vector3.Distance(s.transform.position, boss.transform.position + new Vector3(-1, 0.2f, -1)) < 0.01f);
    }

    /// <summary>
    /// Lower boss hit points shorten the interval between summons: 10000 gives 20 s, 4000 gives 10
    /// s and 1000 gives 6 s.
    /// </summary>
    [Theory]
    [InlineData(10000, 20)]
    [InlineData(4000, 10)]
    [InlineData(1000, 6)]
    public void SpiderBossSummonsSoonerAsItsHealthFalls(int hitPoint, float wait)
    {
        Battle();
        ZibaozhizuAction boss = BattleScene.Boss(new Vector3(0, 0, 6));
        boss._hitPoint = hitPoint;
        while (EnemyCount() == 1) BattleScene.Step(Frame);
        // Time of the first summon. The next two loops wait for every summoned spider to
        // deactivate and then for the next summon, so the difference is the interval.
        float first = Time.timeSinceLevelLoad;
        while (Named("zibaozhizhu(Clone)").Length > 0) BattleScene.Step(Frame);
        while (EnemyCount() == 1) BattleScene.Step(Frame);
        // The summon waits for the boss's current action: at most skill 2's two 1 s clips.
        Assert.InRange(Time.timeSinceLevelLoad - first, wait, wait + 2.1f);
    }

    [Fact]
    public void SpiderBossDiesInSlowMotionWithABlastAndGoesBackToThePool()
    {
        PlayerLogicManager player = Battle();
        ZibaozhizuAction boss = BattleScene.Boss(new Vector3(0, 0, 3));
        // The boss is killed by zeroing its hit points only after its 3.5 s intro has ended.
        Run(3.5f);
        boss._hitPoint = 0;
        Run(0.1f);
        // Death drops the time scale to 0.3 and moves the camera back to the boss.
        Assert.Equal((0.3f, EnemyStatic.EState.DIE), (Time.timeScale, boss._enemyState));
        Assert.Same(boss.transform, Camera());
        Run(0.7f);
        // A warning object comes first, then the blast, which takes 600 of the player's 10000 hit
        // points at distance 3.
        Assert.Single(Named("BossWarning(Clone)"));
        Run(1.5f);
        Assert.Single(Named("BossBlast(Clone)"));
        Assert.Equal(10000 - 600, player.HitPoint);
        Run(3);
        // After the sequence, time runs at scale 1 again, the camera is back on the player, and
        // the boss is deactivated rather than destroyed, leaving no counted enemies.
        Assert.Equal(1, Time.timeScale);
        Assert.Same(player.transform, Camera());
        Assert.False(boss.gameObject.activeSelf);
        Assert.Equal(0, EnemyCount());
    }

    [Fact]
    public void SummonedSpiderRunsFasterWithinFourAndBlowsUpWithinOne()
    {
        PlayerLogicManager player = Battle();
        ZibaozhizuAction spider = BattleScene.Spider(new Vector3(8, 0, 0), 1000);
        NavMeshAgent agent = spider.GetComponent<NavMeshAgent>();
        while (spider.transform.position.x > 3.9f) BattleScene.Step(Frame);
        BattleScene.Step(Frame);
        Assert.Equal(4, agent.speed);
        Assert.True(spider.GetComponent<Animation>().IsPlaying("warningrun"));
        Run(2);
        // Within two seconds it explodes: the player loses its damage of 34, its exp is zeroed, a
        // blast appears and the spider returns to the pool.
        Assert.Equal(10000 - 34, player.HitPoint);
        Assert.Equal(0, spider.exp);
        Assert.Single(Named("SpiderBlast(Clone)"));
        Assert.False(spider.gameObject.activeSelf);
        Assert.Equal(0, EnemyCount());
    }

    [Fact]
    public void FenceMakesEveryEnemyChaseTheFirstTimeThePlayerEnters()
    {
        PlayerLogicManager player = Battle();
        ZibaozhizuAction spider = BattleScene.Spider(new Vector3(12, 0, 0), 5);
        FenceManager fence = BattleScene.Fence(new Vector3(0, 0, 3));
        // The fence is told directly that the spider entered. The spider keeps idle distance 5
        // until the player steps into the fence, and then the distance becomes 1000 and the fence
        // object is gone.
        fence.OnTriggerEnter(spider.GetComponent<Collider>());
        Run(0.1f);
        Assert.Equal(5, spider._idleDistance);
        Assert.True(GameObject.Find("Fence"));
        player.transform.position = new Vector3(0, 0, 3);
        Run(0.1f);
        Assert.Equal(1000, spider._idleDistance);
        Assert.False(GameObject.Find("Fence"));
    }

    [Fact]
    public void TurretShootsTheNearestEnemyEveryHalfSecondFollowsThePlayerAndGoes()
    {
        PlayerLogicManager player = Battle();
        // Spiders at x = 6 and x = 30; the turret at x = 1 must aim at the nearer one, so its
        // forward vector points along +x.
        BattleScene.Spider(new Vector3(6, 0, 0), 0);
        BattleScene.Spider(new Vector3(30, 0, 0), 0);
        FuYouPao turret = BattleScene.Turret(new Vector3(1, 0, 0));
        // Nothing fires before 1.9 s, and the first bullet exists by 2.1 s. Shots every half
        // second then leave 3 live bullets one second later.
        Run(1.9f);
        Assert.Empty(Named("TurretBullet(Clone)"));
        Run(0.2f);
        GameObject bullet = Named("TurretBullet(Clone)").Single();
        Assert.Equal(100, bullet.GetComponentInChildren<Sword>().Damage);
        Assert.True(turret.transform.forward.x > 0.9f);
        Run(1);
        Assert.Equal(3, Named("TurretBullet(Clone)").Length);
        // After the player moves 8 units away, the turret must close to within 2.8 units in 5 s.
        // Fourteen seconds later it has been destroyed and tests as false.
        player.transform.position = new Vector3(-8, 0, 0);
        Run(5);
        Assert.InRange(Vector3.Distance(turret.transform.position, player.transform.position), 0, 2.8f);
        Run(14);
        Assert.False(turret);
    }

    [Fact]
    public void TurretWithNoTargetDrifts()
    {
        Battle();
        FuYouPao turret = BattleScene.Turret(new Vector3(2, 0, 1));
        // With no enemies it fires nothing, and its position sampled at 4.9 s must change within
        // the next second.
        Run(4.9f);
        Vector3 before = turret.transform.position;
        Assert.Empty(Named("TurretBullet(Clone)"));
        Run(1);
        Assert.NotEqual(before, turret.transform.position);
    }

    [Fact]
    public void SwampSlowsAndHurtsUntilThreeSecondsAfterLeavingAndTheCureEndsIt()
    {
        PlayerLogicManager player = Battle();
        Huifuyichangzhuangtai cure;
        // Besides the swamp, the builder returns the cure pickup through the out parameter.
        zhaozehezi swamp = BattleScene.Swamp(new Vector3(4, 0, 0), out cure);
        Run(0.1f);
        player.transform.position = swamp.transform.position;
        // After 1.1 s in the swamp, speed and shoot speed are halved from 5 to 2.5, and one
        // 100-point damage tick has landed.
        Run(1.1f);
        Assert.Equal((2.5f, 2.5f, 9900), (player.speed, player.shootspeed, player.HitPoint));
        player.transform.position = Vector3.zero;
        // Leaving starts a three-second recovery: the slow still holds at 2.9 s, and by 3.2 s both
        // speeds are 5 and the swamp's effect reference is cleared.
        Run(2.9f);
        Assert.Equal(2.5f, player.speed);
        Run(0.3f);
        Assert.Equal((5f, 5f), (player.speed, player.shootspeed));
        Assert.False(swamp.jiansueffect);
        player.transform.position = swamp.transform.position;
        Run(0.1f);
        // The cure restores both speeds within one frame and sets jiansutime to -1, even right
        // after re-entering the swamp.
        player.transform.position = cure.transform.position;
        BattleScene.Step(Frame);
        Assert.Equal((5f, 5f, -1f), (player.speed, player.shootspeed, player.jiansutime));
        Run(0.1f);
        Assert.False(swamp.jiansueffect);
        Assert.Equal(5f, player.speed);
        player.transform.position = swamp.transform.position;
        Run(0.1f);
        // Destroying the swamp while the player is slowed must still restore the speeds and remove
        // the slow effect.
        Object.Destroy(swamp.gameObject);
        Run(0.1f);
        Assert.Equal((5f, 5f), (player.speed, player.shootspeed));
        Assert.Empty(Named("SlowEffect(Clone)"));
    }

    [Fact]
    public void SwampEnteredAgainWithinThreeSecondsKeepsTheSlow()
    {
        PlayerLogicManager player = Battle();
        Huifuyichangzhuangtai cure;
        zhaozehezi swamp = BattleScene.Swamp(new Vector3(4, 0, 0), out cure);
        Run(0.1f);
        player.transform.position = swamp.transform.position;
        Run(0.1f);
        // The effect captured on first entry must be the same object after re-entry within 3 s.
        // The slow still holds 2 s after the second exit, which is 4.1 s after the first.
        GameObject effect = swamp.jiansueffect;
        player.transform.position = Vector3.zero;
        Run(2);
        player.transform.position = swamp.transform.position;
        Run(0.1f);
        player.transform.position = Vector3.zero;
        Run(2);
        Assert.Same(effect, swamp.jiansueffect);
        Assert.Equal(2.5f, player.speed);
    }

    [Fact]
    public void PoisonPoolHurtsOnceASecondWithinTwoUnitsAndGoesAfterTen()
    {
        PlayerLogicManager player = Battle();
        BattleScene.PoisonPool(new Vector3(1, 0, 0));
        // The first 70-point tick lands before 0.9 s and the second before 1.1 s. Four units away,
        // no further ticks land, and about 10 s in the pool, looked up without a clone suffix, is
        // gone.
        Run(0.9f);
        Assert.Equal(9930, player.HitPoint);
        Run(0.2f);
        Assert.Equal(9860, player.HitPoint);
        player.transform.position = new Vector3(-3, 0, 0);
        Run(9);
        Assert.Equal(9860, player.HitPoint);
        Assert.Empty(Named("PoisonPool"));
    }

    [Fact]
    public void RingMovesTowardThePlayerAtFourASecond()
    {
        Battle();
        JuxingzhizuQuan ring = BattleScene.Ring(new Vector3(8, 0, 0));
        // Starting 8 units out at 4 units per second, after one second the ring is about halfway,
        // with x between 3.8 and 4.2.
        Run(1);
        Assert.InRange(ring.transform.position.x, 3.8f, 4.2f);
    }

    [Fact]
    public void BombFliesToThePlayerAndLeavesItsLanding()
    {
        Battle();
        ZibaozhizhuBomb bomb = BattleScene.Bomb(new Vector3(0, 3, 4));
        // One frame moves the bomb 0.1 closer to its aim point 0.2 above the player's feet,
        // checked to three decimals, which is 3 units per second at 1/30 s frames.
        BattleScene.Step(Frame);
        var target = new Vector3(0, 0.2f, 0);
        Assert.Equal(Vector3.Distance(new Vector3(0, 3, 4), target) - 0.1f, Vector3.Distance(bomb.transform.position, target), 3);
        // Within two seconds the bomb is destroyed and leaves a landing mark just below ground.
        Run(2);
        Assert.False(bomb);
        Assert.InRange(Named("BombLanding(Clone)").Single().transform.position.y, -0.15f, -0.05f);
    }

    [Fact]
    public void FlameChainLeavesFiveSegmentsTwoApartHandingOnItsSource()
    {
        Battle();
        ZibaozhizuAction source = BattleScene.Spider(new Vector3(0, 0, 12), 0);
        BattleScene.Flame(new Vector3(0, 0, 2), source);
        // The first time a segment is seen, it must already hold the original source in aw,
        // proving each segment hands the reference on.
        var seen = new System.Collections.Generic.HashSet<duyeshouhuoyanpenquan>();
        for (int f = 0; f < 200; f++)
        {
            BattleScene.Step(Frame);
            foreach (GameObject o in Engine.Objects)
            {
                duyeshouhuoyanpenquan segment = o.GetComponent<duyeshouhuoyanpenquan>();
                if (segment != null && seen.Add(segment)) Assert.Same(source, segment.aw);
            }
        }
        // About 6.7 s of frames produce exactly five segments at z = 2, 4, 6, 8 and 10, and by
        // then all of them are destroyed.
        Assert.Equal(new[] { 2f, 4, 6, 8, 10 }, seen.Select(s => s.transform.position.z));
        Assert.DoesNotContain(seen, s => s);
    }

    [Fact]
    public void SprayMoversStartAfterEightTenthsOfASecond()
    {
        Battle();
        Shouhujushoupenquan spray = BattleScene.Spray(new Vector3(0, 0, -3));
        // The second entry of his is still at z = -3 at 0.75 s and has moved forward by 1.25 s,
        // which brackets the start delay.
        Run(0.75f);
        Assert.Equal(-3, spray.his[1].transform.position.z);
        Run(0.5f);
        Assert.True(spray.his[1].transform.position.z > -3);
    }

    [Fact]
    public void JumpBulletsWeaponBelongsToThePlayer()
    {
        PlayerLogicManager player = Battle();
        Jumpbullt bullet = BattleScene.JumpBullet(new Vector3(2, 0, 0));
        // One frame after spawning, the weapon inside the bullet must name the player as its
        // owner.
        BattleScene.Step(Frame);
        Assert.Same(player, bullet.GetComponentInChildren<WeaponBase>().Owner);
    }
}
