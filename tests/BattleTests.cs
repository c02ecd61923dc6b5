/*
 * Plays the Lua battle in a test scene and checks it from both the Lua and the C# side.
 * BattleSceneTest builds one main script from a shared prelude plus each test's own Awake and
 * Update bodies. The prelude sets up pools, a route, the guard and a fighting main plane. Its
 * helpers run more Lua on the same state, read the global log that the Battle callbacks fill, list
 * the active booms and press the mouse over two frames. Each fact then steps the engine in fixed
 * 0.05 s frames and checks positions, states, log entries, sounds and pools, through Lua globals
 * such as root, planes, prefabs and main, and through the C# BattleManager.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle, played from a main Lua script as the game's Lua plays it: the script sets the battle up in
/// Awake from the scene's prefabs, Battle records every callback it gets in the global log as
/// "name i tag value dead hurt" (the int argument, then uiRoot's ComponentData).
/// </summary>
public abstract class BattleSceneTest : LuaSceneTest
{
    /// <summary>
    /// The prelude stops inside M:Awake, so it only runs through StartBattle, which appends the
    /// rest and the closing end. Every callback logs tostring(i), so a callback given no int shows
    /// nil. An absent bigNumber leaves the last field empty, which is why most expected entries end
    /// in a space. monster() always takes its object from the 'plane' pool and uses monster type
    /// 101, to which InitMonsterCollis gives radius 60.
    /// </summary>
    const string Prelude = @"
        log = {}
        Battle = {}
        for _, n in ipairs({'ClickScreen', 'UpdateEnemyHp', 'EnemyCleared', 'EnemyFireSkill', 'BossGoAway', 'BuffDelete', 'MainPlaneBeAttack', 'NextStage'}) do
            Battle[n] = function(self, s, i)
                local d = ComponentData.Get(root)
                log[#log + 1] = n .. ' ' .. tostring(i) .. ' ' .. d.Tag .. ' ' .. d.Value .. ' ' .. tostring(d.bParam) .. ' ' .. (d.bigNumber and d.bigNumber:PrintString(2) or '')
            end
        end
        function monster(id, route, hp, boss)
            local m = MonsterPlane.Create(id, 101, PlaneType.Terran, route, BigNumber.New(hp), '1.5,1;3,2;', boss or false, {x = 100, y = 100}, ObjectPools:GetObj('plane'), 30, 50)
            BattleManager.monsterPlaneSys:AddMonsterPlane(m)
            return m
        end
        local M = {}
        function M:Awake()
            root = self.gameObject
            local tf = self.transform
            planes = tf:Find('Battle/Planes')
            prefabs = tf:Find('Prefabs')
            BattleManager:Init()
            BattleManager:SetParent(planes, tf:Find('Battle/Effects'))
            BattleManager.planeSys:SetTemp(planes:Find('PlaneTemp'), nil, nil, tf:Find('Battle/Effects/EffectTemp'))
            BattleManager.guardSys:Init(tf:Find('Battle/Guard'), {x = 0, y = -400}, 500, 1000)
            for _, n in ipairs({'zhuijikaihuo', 'liaoji_shouji', 'siwang', 'liaojikaihuo', 'baohuzhaoshouji', 'BOSS_baohuzhaoshouji'}) do
                BattleManager.boomEffectSys:InitBoomPool(n, prefabs:Find('Boom').gameObject, tf:Find('Battle/Effects'), 1, 0, 0.5)
            end
            ObjectPools:InitObj('plane', prefabs:Find('Plane').gameObject, planes, 3)
            BattleManager.monsterPlaneSys:InitPointData('1', '1', '{(0,500,0);(0,200,0);}', '600', '0', '0', '{1;}', '(0,0,0)', '0.1', '0', '0', '0', '{}', '0')
            BattleManager.monsterPlaneSys:InitMonsterCollis(101, 60)
            BattleManager.bulletSys:AddBulletPool('MainPlaneBullet', 'MainPlaneBullet', prefabs:Find('Bullet').gameObject, planes, 2, false)
            main = ObjectPools:GetObj('plane')
            main.transform.localPosition = {x = 0, y = -500, z = 0}
            BattleManager.mainPlane:UpdatePlaneBaseData(1000, main, 1, BulletType.Follow, 'MainPlaneBullet', BigNumber.New('100'), 0, 2, 1500, 0.5, main.transform:Find('FirePos'))
            BattleManager.mainPlane:SetPlaneState(PlaneState.Fighting)
";

    /// <summary>
    /// The same BattleManager the Lua script drives, read from C# for state that no Lua global
    /// holds.
    /// </summary>
    protected BattleManager bm { get { return BattleManager.getInstance(); } }

    /// <summary>Runs the prelude, then awake in M:Awake, and update in M:Update(dt) after BattleManager's tick.</summary>
    protected void StartBattle(string awake, string update = "")
    {
        // The newline keeps the closing end off the last line of the awake text, and the chunk
        // returns M, the table holding Awake and Update.
        Start(Prelude + awake + "\n end\n function M:Update(dt) " + update + " end\n return M");
    }

    protected static void Run(string code)
    {
        // Runs on the Lua state the script uses, so the code reads and changes the same globals,
        // such as m, main, got or log.
        sluaAux.luaSvrManager.getInstance().luaSvr.luaState.doString(code);
    }

    protected static List<string> Log()
    {
        var list = new List<string>();
        // Reads log[1], log[2] and so on up to the first nil, so entries come back in the order
        // the callbacks fired and cover everything since the battle started, not just since the
        // last read.
        for (int i = 1; Lua("log[" + i + "]") != null; i++) list.Add((string)Lua("log[" + i + "]"));
        return list;
    }

    /// <summary>The active booms of the effect layer, by pool name.</summary>
    protected static List<string> Booms()
    {
        var list = new List<string>();
        // Only direct children of the effect layer count: inactive ones are waiting in their pool,
        // and EffectTemp, the template given to SetTemp, is skipped.
        foreach (Transform t in UI.Controller.UIManager.uiRoot.transform.Find("Battle/Effects"))
            if (t.gameObject.activeSelf && t.name != "EffectTemp") list.Add(t.name);
        return list;
    }

    protected static void Click(float x, float y)
    {
        // The button is down for one 0.05 s frame and up for the next, so each click also advances
        // the battle by 0.1 s, which counts toward cooldowns and movement.
        Input.mousePosition = new Vector3(x, y, 0);
        Input.SetMouseButton(0, true);
        Engine.RunFrame(0.05f);
        Input.SetMouseButton(0, false);
        Engine.RunFrame(0.05f);
    }
}

public class BattleTests : BattleSceneTest
{
    [Fact]
    public void BattleManagerTicksItsSystemsUntilPaused()
    {
        StartBattle(@"
            m = monster(1, 1, '100')
            BattleManager.planeSys:AddBuff(Buff.Create(BuffType.Guard, 0.3, 1, nil))
            BattleManager.boomEffectSys:PlayBoom({x = 0, y = 0, z = 0}, 'siwang', 1)");
        // Route '1' from the prelude starts at y 500, so after 0.1 s the monster has left its
        // start, while the boom played in Awake is still active.
        Frames(2, 0.05f);
        Vector3 moved = bm.monsterPlaneSys.GetPlane(1).PlaneObj.transform.localPosition;
        Assert.True(moved.y < 500);
        Assert.Equal(new[] { "siwang" }, Booms());
        // Twenty paused frames make a full second, longer than the 0.3 s guard buff, yet nothing
        // moves, the boom stays and the buff remains: the pause stops each system's tick.
        Run("BattleManager:SetBattlePause(true)");
        Frames(20, 0.05f);
        // GetBattleState reports the pause flag that was just set.
        Assert.Equal(true, Lua("BattleManager:GetBattleState()"));
        Assert.Equal(moved, bm.monsterPlaneSys.GetPlane(1).PlaneObj.transform.localPosition);
        Assert.Equal(new[] { "siwang" }, Booms());
        Assert.Single(bm.planeSys.buffs);

        Run("BattleManager:SetBattlePause(false)");
        // Half a second unpaused runs out both the buff and the boom, and BuffDelete is logged
        // with i 0 and no bigNumber.
        Frames(10, 0.05f);
        Assert.Empty(bm.planeSys.buffs);
        Assert.Empty(Booms());
        Assert.Contains("BuffDelete 0 0 0 false ", Log());
        // After ClearAllData and one frame, the monster is gone on both sides, its Lua object
        // reference is nil, and the main plane's bullet pool from the prelude no longer exists.
        Run("BattleManager:ClearAllData()");
        Frames(1);
        Assert.Null(bm.monsterPlaneSys.GetPlane(1));
        Assert.Equal(true, Lua("m.PlaneObj == nil"));
        Assert.False(bm.bulletSys.IsBulletPoolCreated("MainPlaneBullet"));
    }

    [Fact]
    public void MonstersFollowTheirRoutesAndLoopWhenAsked()
    {
        // Each monster runs on the route with its own id. Routes 6 and 7 differ from routes 4 and
        // 5 only in the fifth argument, '1' against '0'. Route 3 differs from route 2 there and
        // also in the last argument. Route 99 is never defined.
        StartBattle(@"
            local s = BattleManager.monsterPlaneSys
            local poly, bezier, chain = '{(0,500,0);(0,300,0);(200,300,0);(200,100,0);}', '{(0,500,0);(300,300,0);(0,100,0);}', '{(0,500,0);(100,400,0);(0,300,0);(-100,200,0);(0,100,0);}'
            s:InitPointData('2', '2', poly, '600', '0', '0', '{1;}', '(0,0,0)', '0', '0', '3600', '0', '{}', '0')
            s:InitPointData('3', '2', poly, '600', '1', '0', '{1;}', '(0,0,0)', '0', '0', '3600', '0', '{}', '1')
            s:InitPointData('4', '4', bezier, '600', '0', '0', '{1;}', '(0,0,0)', '0', '0', '0', '1', '{}', '0')
            s:InitPointData('6', '6', bezier, '600', '1', '0', '{1;}', '(0,0,0)', '0', '0', '0', '1', '{}', '0')
            s:InitPointData('5', '5', chain, '600', '0', '0', '{1;}', '(0,0,0)', '0', '0', '0', '0', '{0.5;0.5;}', '0')
            s:InitPointData('7', '5', chain, '600', '1', '0', '{1;}', '(0,0,0)', '0', '0', '0', '0', '{0.5;0.5;}', '0')
            ends = {}
            for _, r in ipairs({1, 2, 3, 4, 6, 5, 7}) do
                monster(r, r, '100').moveEndCallback = function(id) ends[id] = true end
            end
            missing = monster(9, 99, '100')");
        // A monster on an unknown route reports an error and stays in PlaneState.None.
        Assert.Contains("飞机路径99找不到", errors);
        Assert.Equal(PlaneState.None, bm.monsterPlaneSys.GetPlane(9).planeState);
        // After the first frame, plane 1 stands on its route's first point. Twelve more frames,
        // 0.6 s, bring it to the last point, (0, 200), in state MoveEnd.
        Frames(1, 0.05f);
        Assert.Equal(new Vector3(0, 500, 0), bm.monsterPlaneSys.GetPlane(1).PlaneObj.transform.localPosition);
        Frames(12, 0.05f);
        Assert.Equal(new Vector3(0, 200, 0), bm.monsterPlaneSys.GetPlane(1).PlaneObj.transform.localPosition);
        Assert.Equal(PlaneState.MoveEnd, bm.monsterPlaneSys.GetPlane(1).planeState);
        // After 27 more frames, the planes on routes 1, 2, 4 and 5 are fighting near their routes'
        // last points. These are (0, 200) for route 1, (200, 100) for the polyline, and (0, 100)
        // for the Bezier and the chain. A fighting plane may still move about that point, so up to
        // 31 units are allowed, and the message shows the actual position.
        Frames(27, 0.05f);
        foreach (int id in new[] { 1, 2, 4, 5 })
        {
            Plane p = bm.monsterPlaneSys.GetPlane(id);
            Vector2 end = id == 1 ? new Vector2(0, 200) : id == 2 ? new Vector2(200, 100) : new Vector2(0, 100);
            Assert.Equal(PlaneState.Fighting, p.planeState);
            Assert.True(Vector2.Distance(p.PlaneObj.transform.localPosition, end) <= 31, id + " " + p.PlaneObj.transform.localPosition);
            Assert.Equal(true, Lua("ends[" + id + "]"));
        }
        // The planes on routes built with '1' in the fifth argument keep moving and never call
        // moveEndCallback.
        foreach (int id in new[] { 3, 6, 7 })
        {
            Assert.Equal(PlaneState.Moveing, bm.monsterPlaneSys.GetPlane(id).planeState);
            Assert.Null(Lua("ends[" + id + "]"));
        }
        Assert.True(bm.monsterPlaneSys.GetPlane(1).PlaneObj.transform.Find("Offgas").gameObject.activeSelf == false);
        // 60 is the radius the prelude gives monster type 101 through InitMonsterCollis.
        Assert.Equal(60f, bm.monsterPlaneSys.GetPlane(1).GetRealRadius());
    }

    [Fact]
    public void MonstersFireTheirSkillsPatrolAndGoAway()
    {
        // skill times and routes are read alike on a device whose culture writes 1,5
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The culture is switched only while the script starts and is restored in finally. So the
        // check passes only if the skill string is read during setup, and later tests keep their
        // own culture.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            StartBattle(@"
                monster(1, 1, '100')
                monster(2, 1, '100', true)");
        }
        finally { CultureInfo.CurrentCulture = culture; }
        // 50 frames make 2.5 s, so each monster has fired skill 1, due at about 2.2 s, but not
        // skill 2, due at about 3.7 s. In these entries i is nil, the tag matches the monster's id
        // and the value matches the skill.
        Frames(50, 0.05f);
        // fighting from about 0.7 s: skill 1 at 1.5 s of fighting, skill 2 at 3 s
        Assert.Equal(new[] { "EnemyFireSkill nil 1 1 false ", "EnemyFireSkill nil 2 1 false " }, Log());
        // Forty more frames bring the time to 4.5 s, past skill 2 for both monsters, which appear
        // as entries 2 and 3.
        Frames(40, 0.05f);
        Assert.Equal(new[] { "EnemyFireSkill nil 1 2 false ", "EnemyFireSkill nil 2 2 false " }, Log().GetRange(2, 2));
        Vector3 patrolled = bm.monsterPlaneSys.GetPlane(1).PlaneObj.transform.localPosition;
        // Patrolling moves the fighting monster off its end point, (0, 200), but keeps it within
        // 31 units.
        Assert.NotEqual(new Vector3(0, 200, 0), patrolled);
        Assert.True(Vector2.Distance(patrolled, new Vector2(0, 200)) <= 31);

        GameObject boss = bm.monsterPlaneSys.GetPlane(2).PlaneObj;
        // AllPlaneGoAway removes the normal monster at once. For the boss, it logs BossGoAway with
        // i 101, its monster type, and tag 2, its id, before the boss flies off.
        Run("BattleManager.monsterPlaneSys:AllPlaneGoAway()");
        Assert.Equal("BossGoAway 101 2 2 false ", Log()[Log().Count - 1]);
        Assert.Null(bm.monsterPlaneSys.GetPlane(1));
        // Half a second later the boss is above y 300, and a second after that its object is
        // destroyed, which Unity's == reports as null.
        Frames(10, 0.05f);
        Assert.True(boss != null && boss.transform.localPosition.y > 300);
        Frames(20, 0.05f);
        Assert.True(boss == null);
        // Nothing else was logged beyond the four skill entries and BossGoAway.
        Assert.Equal(5, Log().Count);
    }

    [Fact]
    public void MainPlaneFiresOnClicksOutsideTheUiAfterItsCooldown()
    {
        // The 100000 hp keeps this monster alive through every hit in the test.
        StartBattle(@"m = monster(1, 1, '100000')");
        Frames(20, 0.05f);
        sounds.Clear();
        // A click in the play area logs ClickScreen, plays the Terran main plane sound once, shows
        // a 'zhuijikaihuo' boom and activates the first pooled bullet, Bullet_0.
        Click(360, 300);
        Assert.Equal(new[] { "ClickScreen 0 0 0 false " }, Log());
        Assert.Single(sounds, "Sounds/battle/mainplaneTerran");
        Assert.Equal(new[] { "zhuijikaihuo" }, Booms());
        Transform shot = UI.Controller.UIManager.uiRoot.transform.Find("Battle/Planes/Bullet_0");
        Assert.True(shot.gameObject.activeSelf);
        // Neither the repeat click 0.1 s later nor the click at (660, 1220) plays a sound, so no
        // second shot is fired, and the log grows by only one entry.
        Click(360, 300);
        Click(660, 1220);
        Assert.Equal(2, Log().Count);
        Assert.Single(sounds);
        // Within half a second the bullet hits and returns to its pool. The hit logs the 100 that
        // the prelude gave the main plane, with monster type 101 as tag.
        Frames(10, 0.05f);
        Assert.False(shot.gameObject.activeSelf);
        Assert.Equal("UpdateEnemyHp 0 101 0 false 100", Log()[2]);
        // SetPauseFire(true) blocks even a direct ClickScreen, and once it is set back to false
        // the next call fires.
        Run("BattleManager.mainPlane:SetPauseFire(true) BattleManager:ClickScreen()");
        Assert.Single(sounds);
        Run("BattleManager.mainPlane:SetPauseFire(false) BattleManager:ClickScreen()");
        Assert.Equal(2, sounds.Count);

        // GetHurt returns the damage, whether it hurts and whether it is a critical hit. Giving
        // UpdatePlaneBaseData 1 and 2.5 where the prelude gave 0 and 2 turns the base 100 into a
        // critical 250, 100 × 2.5. A Guard buff on the monster brings the damage to 0, with hurt
        // false.
        Run(@"local mp = BattleManager.mainPlane
            local h, hurt, crit = mp:GetHurt(m, PlaneType.Terran, nil, nil)
            plain = h:PrintString(2) .. ' ' .. tostring(hurt) .. ' ' .. tostring(crit)
            mp:UpdatePlaneBaseData(1000, main, 1, BulletType.Follow, 'MainPlaneBullet', BigNumber.New('100'), 1, 2.5, 1500, 0.5, main.transform:Find('FirePos'))
            h, hurt, crit = mp:GetHurt(m, PlaneType.Terran, nil, nil)
            critical = h:PrintString(2) .. ' ' .. tostring(hurt) .. ' ' .. tostring(crit)
            BattleManager.monsterPlaneSys:AddBuff(1, Buff.Create(BuffType.Guard, 5, 1, nil))
            h, hurt, crit = mp:GetHurt(m, PlaneType.Terran, nil, nil)
            guarded = h:PrintString(2) .. ' ' .. tostring(hurt)");
        Assert.Equal("100 true false", Lua("plain"));
        Assert.Equal("250 true true", Lua("critical"));
        Assert.Equal("0 false", Lua("guarded"));

        // a bullet's pick among monsters none of which is in the scene finds none
        Run("monster(2, 1, '100000')");
        // With both monsters' objects destroyed at once, AISelectPlane has no plane left in the
        // scene to pick and returns nil.
        foreach (int id in new[] { 1, 2 }) Object.DestroyImmediate(bm.monsterPlaneSys.GetPlane(id).PlaneObj);
        Assert.Null(bm.monsterPlaneSys.AISelectPlane(Vector3.zero));
    }

    [Fact]
    public void HitsLowerTheMonstersHpUntilTheyDieAndTheWaveIsCleared()
    {
        // The 'siwang' pool is set up again with 5 in place of the prelude's 0.5 as its last
        // argument, so its booms last until the count at the end. The Update body clicks every
        // frame, so the main plane fires whenever it can.
        StartBattle(@"
            BattleManager.boomEffectSys:InitBoomPool('siwang', prefabs:Find('Boom').gameObject, planes.parent:Find('Effects'), 1, 0, 5)
            BattleManager.monsterPlaneSys.totalMonsterHp = BigNumber.New('300')
            every = BattleManager.monsterPlaneSys:GetEveryPlaneMaxHp('2'):PrintString(2)
            monster(1, 1, every)
            monster(2, 1, every, true)",
            "BattleManager:ClickScreen()");
        // GetEveryPlaneMaxHp splits the totalMonsterHp of 300 over '2' planes, giving 150 each.
        Assert.Equal("150", Lua("every"));
        GameObject first = bm.monsterPlaneSys.GetPlane(1).PlaneObj, boss = bm.monsterPlaneSys.GetPlane(2).PlaneObj;
        List<string> hurts = new List<string>(), booms = new List<string>();
        // Runs at most 80 frames, 4 s, and stops at the fourth hp update. Booms are gathered every
        // frame, so one boom can be counted more than once.
        for (int i = 0; i < 80 && hurts.Count < 4; i++)
        {
            Engine.RunFrame(0.05f);
            hurts = Log().FindAll(l => l.StartsWith("UpdateEnemyHp"));
            booms.AddRange(Booms());
        }
        // Each 150 hp monster takes two hits of 100: the first leaves it at 50 and logs false, the
        // second kills it and logs true.
        Assert.Equal(2, hurts.FindAll(l => l.EndsWith("false 100")).Count);
        Assert.Equal(2, hurts.FindAll(l => l.EndsWith("true 100")).Count);
        // The last kill ends the wave, so EnemyCleared carries the dead flag and the killing 100.
        Assert.Equal("EnemyCleared 0 101 0 true 100", Log()[Log().Count - 1]);
        Assert.Null(bm.monsterPlaneSys.RandomAPlane());
        Assert.Contains("liaoji_shouji", booms);
        Assert.True(first == null, string.Join("|", Log()));
        // the boss shakes while its booms go off, and goes after 1.4 s
        Vector3 at = boss.transform.localPosition;
        // One frame later the dead boss has moved, because it shakes. About 2 s later it is
        // destroyed, with 15 'siwang' booms still active.
        Frames(1, 0.05f);
        Assert.NotEqual(at, boss.transform.localPosition);
        Frames(40, 0.05f);
        Assert.True(boss == null);
        Assert.Equal(15, Booms().FindAll(b => b == "siwang").Count);
    }

    [Fact]
    public void SubPlanesFireLineAndFollowBulletsOnTheirCooldown()
    {
        // addSub(k) places sub 10 at x 200 with LineBullet and sub 11 at x -200 with FollowBullet.
        // Each is Terran with a hurt of 200, and each is set to fighting.
        StartBattle(@"
            monster(1, 1, '100000')
            for _, k in ipairs({'LineBullet', 'FollowBullet'}) do
                BattleManager.bulletSys:AddBulletPool(k, k, prefabs:Find('Bullet').gameObject, planes, 2, false)
            end
            function addSub(k, pool)
                local go = ObjectPools:GetObj(pool or 'plane')
                go.transform.localPosition = {x = 200 - 400 * k, y = -400, z = 0}
                local sub = SubPlane.Create(10 + k, PlaneType.Terran, PlaneType.Mech, k, k == 0 and 'LineBullet' or 'FollowBullet', BigNumber.New('200'), 800, 0.5, 0, k, 1.5, go, go.transform:Find('FirePos'), go.transform.localPosition, 20, 40)
                BattleManager.subPlaneSys:AddSubPlane(sub)
                BattleManager:SetPlaneState(10 + k, PlaneState.Fighting)
            end
            addSub(0)
            addSub(1)");
        const string subHurt = "BattleManager.subPlaneSys:GetTotalSubPlaneHurt(PlaneType.Terran):PrintString(2)";
        // Both sub planes are Terran, so the Terran total is 200 + 200.
        Assert.Equal("400", Lua(subHurt));
        sounds.Clear();
        // In 0.6 s each sub plane fires once, giving two attack sounds and two 'liaojikaihuo'
        // booms.
        Frames(12, 0.05f);
        Assert.Equal(2, sounds.FindAll(p => p == "Sounds/battle/subplaneattack").Count);
        Assert.Equal(2, Booms().FindAll(b => b == "liaojikaihuo").Count);
        Frames(20, 0.05f);
        List<string> hurts = Log().FindAll(l => l.StartsWith("UpdateEnemyHp"));
        // Hits of both 200 and 300 reach monster type 101.
        Assert.Contains("UpdateEnemyHp 0 101 0 false 200", hurts);
        Assert.Contains("UpdateEnemyHp 0 101 0 false 300", hurts);

        // Shuttle puts the sub planes into the Shuttle state and returns their objects, sub 10's
        // first. While shuttling, none of them fires.
        Run("objs = BattleManager.subPlaneSys:Shuttle()");
        Assert.Equal(PlaneState.Shuttle, bm.subPlaneSys.GetSubPlane(11).planeState);
        GameObject sub = bm.subPlaneSys.GetSubPlane(10).PlaneObj;
        Assert.Same(sub, Lua("objs[1]"));
        int fired = sounds.Count;
        Frames(20, 0.05f);
        Assert.Equal(fired, sounds.Count);
        // ClearDataForShuttle destroys the sub planes' objects and drops the planes, and the
        // checks wait one frame for the destruction.
        Run("BattleManager:ClearDataForShuttle()");
        Frames(1);
        Assert.True(sub == null);
        Assert.Null(bm.subPlaneSys.GetSubPlane(10));
        // the totals are cleared with the sub planes, and count a sub plane added again
        const string addAgain = "ObjectPools:InitObj('sub', prefabs:Find('Plane').gameObject, planes, 1) addSub(0, 'sub')";
        // The old objects are gone, so each re-add draws from a new one-object 'sub' pool. The
        // total then counts only the re-added plane, 200, and ClearAllData resets it to 0 again.
        Assert.Equal("0", Lua(subHurt));
        Run(addAgain);
        Assert.Equal("200", Lua(subHurt));
        Run("BattleManager:ClearAllData()");
        Assert.Equal("0", Lua(subHurt));
        Run(addAgain);
        Assert.Equal("200", Lua(subHurt));
    }

    [Fact]
    public void BulletPoolsFillHandOutAndTakeBackTheirBullets()
    {
        // Adds six pools of three bullets each, with the last argument true for the second, fourth
        // and sixth. got takes one bullet of each kind, with MainPlaneBullet coming from the
        // prelude's pool.
        StartBattle(@"
            local kinds = {'FollowBullet', 'LineBullet', 'MonsterBullet', 'RangeBullet', 'SkillStageBullet', 'SkillTerranMainPlaneBullet'}
            for i, k in ipairs(kinds) do
                BattleManager.bulletSys:AddBulletPool(k, k, prefabs:Find('Bullet').gameObject, planes, 3, i % 2 == 0)
            end
            local bs = BattleManager.bulletSys
            got = {bs:GetAnFollowBullet('FollowBullet'), bs:GetAnLineBullet('LineBullet'), bs:GetAnMainPlaneBullet('MainPlaneBullet'), bs:GetAnMonsterBullet('MonsterBullet'),
                bs:GetAnRangeBullet('RangeBullet'), bs:GetAnSkillStageBullet('SkillStageBullet'), bs:GetAnSkillTerranMainPlaneBullet('SkillTerranMainPlaneBullet')}
            wrongKind = bs:GetAnLineBullet('FollowBullet')
            noPool = bs:GetAnBulletObject('nothing')");
        // Each getter hands back an object of its own bullet class, as the C# type names show.
        Assert.Equal(new[] { "FollowBullet", "LineBullet", "MainPlaneBullet", "MonsterBullet", "RangeBullet", "SkillStageBullet", "SkillTerranMainPlaneBullet" },
            new[] { 1, 2, 3, 4, 5, 6, 7 }.Select(i => Lua("got[" + i + "]").GetType().Name));
        // Asking the FollowBullet pool for a line bullet gives nil, and so does asking an unknown
        // pool.
        Assert.Null(Lua("wrongKind"));
        Assert.Null(Lua("noPool"));
        // three pools filled at once, three given one bullet now and one more a frame, and the main plane's two
        Transform planes = UI.Controller.UIManager.uiRoot.transform.Find("Battle/Planes");
        var counts = new List<int>();
        for (int i = 0; i < 4; i++, Engine.RunFrame(0.05f))
            counts.Add(planes.Cast<Transform>().Count(t => t.name.StartsWith("Bullet_")));
        // 14 is the prelude's 2 main plane bullets, plus 3 × 3 from the pools filled at once, plus
        // 3 × 1 from the other pools. Those three gain one bullet each frame, giving 17, then 20,
        // and they stop at three bullets each.
        Assert.Equal(new[] { 14, 17, 20, 20 }, counts);

        // The first three bullets are activated and added. Then one is recycled directly, one by
        // its object, and the whole MainPlaneBullet pool at once.
        Run(@"local bs = BattleManager.bulletSys
            for i = 1, 3 do got[i].bulletObj:SetActive(true) bs:AddBullet(got[i]) end
            bs:RecycleBullet(got[1])
            bs:RecycleBulletByObj('LineBullet', got[2].bulletObj)
            bs:RecycleAllObj('MainPlaneBullet')");
        Bullet follow = (Bullet)Lua("got[1]"), line = (Bullet)Lua("got[2]"), main = (Bullet)Lua("got[3]");
        Vector3 at = main.bulletObj.transform.localPosition;
        Frames(2, 0.05f);
        Assert.False(follow.bulletObj.activeSelf);
        Assert.False(line.bulletObj.activeSelf);
        // A recycled main plane bullet no longer moves.
        Assert.Equal(at, main.bulletObj.transform.localPosition);
        // ClearBullet removes the pool and destroys its bullets within a frame.
        Run("BattleManager.bulletSys:ClearBullet('LineBullet')");
        Frames(1);
        Assert.False(bm.bulletSys.IsBulletPoolCreated("LineBullet"));
        Assert.True(line.bulletObj == null);
    }

    [Fact]
    public void SkillBulletsDoTheirWork()
    {
        // Route '2' takes monster 2 from (300, 500) down to (300, -300). fire calls the pool
        // getter named after the kind, activates the bullet and adds it. Battle:NextStage is
        // replaced so it records the tag it sees.
        StartBattle(@"
            BattleManager.monsterPlaneSys:InitPointData('2', '1', '{(300,500,0);(300,-300,0);}', '1600', '0', '0', '{1;}', '(0,0,0)', '0', '0', '0', '0', '{}', '0')
            monster(1, 1, '100000')
            monster(2, 2, '100000')
            for _, k in ipairs({'MonsterBullet', 'RangeBullet', 'SkillStageBullet', 'SkillTerranMainPlaneBullet'}) do
                BattleManager.bulletSys:AddBulletPool(k, k, prefabs:Find('Bullet').gameObject, planes, 1, false)
            end
            function fire(kind)
                local b = BattleManager.bulletSys['GetAn' .. kind](BattleManager.bulletSys, kind)
                b.bulletObj:SetActive(true)
                BattleManager.bulletSys:AddBullet(b)
                return b
            end
            function Battle:NextStage(s, i) stageTag = ComponentData.Get(root).Tag end");
        Frames(20, 0.05f);
        Run(@"fire('RangeBullet'):Init(BigNumber.New('10'), false, {x = 200, y = 400}, {x = 0, y = 0}, 0.1, 0.5, 3)
            stage = fire('SkillStageBullet')
            stage:Init(7, 0.2, {x = 360, y = 340}, {x = 0, y = 0}, 600, 'Battle:NextStage')
            shot = fire('MonsterBullet')
            shot:Init(5, {x = 360, y = 840}, {x = 0, y = -300}, 600)
            shot:SetScaleAction(0.5, 1)
            local up = fire('SkillTerranMainPlaneBullet')
            up.bulletObj.transform.localPosition = {x = 0, y = -400, z = 0}
            up:Init(BigNumber.New('1000'), 800, 1)");
        Transform stage = ((Bullet)Lua("stage")).bulletObj.transform, shot = ((Bullet)Lua("shot")).bulletObj.transform;
        Frames(3, 0.05f);
        // After three frames, 0.15 s, the stage bullet is still away from the (360, 340) given to
        // Init.
        Assert.Equal(new Vector3(0, -300, 0), stage.localPosition);
        // Only x and y of the scale change, while z stays 1.
        Assert.Equal(new Vector3(0.65f, 0.65f, 1), shot.localScale);
        var booms = new List<string>();
        for (int i = 0; i < 20; i++, Engine.RunFrame(0.05f))
            booms.AddRange(Booms());
        // the range hits only the monster in its rect, three times; the Terran shot flies up, then homes in
        string hp1 = ((MonsterPlane)bm.monsterPlaneSys.GetPlane(1)).Hp.PrintString(2), hp2 = ((MonsterPlane)bm.monsterPlaneSys.GetPlane(2)).Hp.PrintString(2);
        // Three hits of 10 leave hp1 ending in 970. The sum shows the Terran shot's 1000 landed on
        // one monster: 200000 − 30 − 1000 = 198970.
        Assert.EndsWith("970", hp1);
        Assert.Equal(198970, int.Parse(hp1) + int.Parse(hp2));
        // NextStage saw the 7 given to the stage bullet's Init as its tag, and the bullet then
        // went back to its pool.
        Assert.Equal(7.0, System.Convert.ToDouble(Lua("stageTag")));
        Assert.False(stage.gameObject.activeSelf);
        // The monster bullet hit the main plane once: it logged MainPlaneBeAttack, played a
        // 'baohuzhaoshouji' boom and was recycled.
        Assert.Single(Log(), l => l.StartsWith("MainPlaneBeAttack"));
        Assert.Contains("baohuzhaoshouji", booms);
        Assert.False(shot.gameObject.activeSelf);
        Assert.Contains("UpdateEnemyHp 0 101 0 false 1000", Log());

        // a pooled stage bullet waits its delay again
        Run(@"stage = fire('SkillStageBullet')
            stage:Init(8, 0.2, {x = 360, y = 340}, {x = 0, y = 0}, 600, 'Battle:NextStage')");
        // A reused stage bullet is again away from (360, 340) after 0.15 s, so its wait starts
        // over instead of carrying on from its last use.
        Frames(3, 0.05f);
        Assert.Equal(new Vector3(0, -300, 0), stage.localPosition);

        // with no time between hits, a range bullet recycled after two hits counts from the first when reused
        Run(@"function reuse(hurt)
                if range then BattleManager.bulletSys:RecycleBullet(range) end
                range = fire('RangeBullet')
                range:Init(hurt, true, {x = 200, y = 400}, {x = 0, y = 0}, 0.1, 0.1, 3)
            end
            reuse(BigNumber.New('10'))");
        Frames(2, 0.05f);
        Run("reuse({BigNumber.New('1000'), BigNumber.New('2000'), BigNumber.New('4000')})");
        Frames(2, 0.05f);
        Run("reuse(BigNumber.New('10'))");
        Frames(5, 0.05f);
        // Both monsters lose 3050 in all. That is two hits of 10, then 1000 + 2000 from the start
        // of the list reused after two hits, then three hits of 10.
        Assert.Equal(new[] { hp1, hp2 }.Select(h => (int.Parse(h) - 3050).ToString()),
            new[] { 1, 2 }.Select(i => ((MonsterPlane)bm.monsterPlaneSys.GetPlane(i)).Hp.PrintString(2)));

        // a Terran shot fired close beside its one target turns onto it
        MonsterPlane first = (MonsterPlane)bm.monsterPlaneSys.GetPlane(1);
        // With monster 2 removed, a Terran shot placed 100 left of and 100 below monster 1 turns
        // onto it and takes 1000 off within half a second.
        hp1 = first.Hp.PrintString(2);
        Run(@"BattleManager.monsterPlaneSys:RemovePlane(2)
            local at = BattleManager.monsterPlaneSys:GetPlane(1).PlaneObj.transform.localPosition
            local up = fire('SkillTerranMainPlaneBullet')
            up.bulletObj.transform.localPosition = {x = at.x - 100, y = at.y - 100, z = 0}
            up:Init(BigNumber.New('1000'), 800, 1)");
        Frames(10, 0.05f);
        Assert.Equal((int.Parse(hp1) - 1000).ToString(), first.Hp.PrintString(2));
    }

    [Fact]
    public void GuardFindsWhereRaysMeetItAndAddsToItsHp()
    {
        StartBattle(@"
            local g = BattleManager.guardSys
            circle = g:GetCirclePos()
            hit = g:RaySphere({x = 0, y = 0}, {x = 0, y = -1})
            miss = g:RaySphere({x = 600, y = 0}, {x = 0, y = -1})
            away = g:RaySphere({x = 0, y = 0}, {x = 0, y = 1})
            g:AdditionGuardHp(0.5, false)
            g:AdditionGuardHp(0.25, true)
            g:RenewHp()
            hp = g:GetCurrentHp() .. ' ' .. g:GetTotalHp() .. ' ' .. g:GetAdditionHp()");
        // The downward ray from the origin meets the guard at (0, -400). A ray passing beside the
        // guard and a ray pointing away from it both give (0, 10001).
        Assert.Equal("360.0 -260.0", Lua("circle.x .. ' ' .. circle.y"));
        Assert.Equal("0.0 -400.0", Lua("hit.x .. ' ' .. hit.y"));
        Assert.Equal("0.0 10001.0", Lua("miss.x .. ' ' .. miss.y"));
        Assert.Equal("0.0 10001.0", Lua("away.x .. ' ' .. away.y"));
        // The guard calls in Awake log MainPlaneBeAttack twice.
        Assert.Equal(2, Log().FindAll(l => l.StartsWith("MainPlaneBeAttack")).Count);
        // The additions of 0.5 and 0.25 make 0.75, so current and total hp are 1000 × 1.75 = 1750,
        // where 1000 is the last argument of the prelude's guardSys:Init.
        Assert.Equal("1750 1750 0.75", Lua("hp"));
    }

    [Fact]
    public void BuffsRefreshAndExpire()
    {
        StartBattle(@"
            ObjectPools:InitObj('effect', prefabs:Find('Boom').gameObject, planes, 3)
            first, second, dizzy = ObjectPools:GetObj('effect'), ObjectPools:GetObj('effect'), ObjectPools:GetObj('effect')
            local ps = BattleManager.planeSys
            ps:AddBuff(Buff.Create(BuffType.Guard, 0.2, 1, first))
            ps:AddBuff(Buff.Create(BuffType.Guard, 1, 2, second))
            ps:AdditionBuffAttribute(1, PlaneType.Mech, 0.3)
            m = monster(1, 1, '100')
            BattleManager.monsterPlaneSys:AddBuff(1, Buff.Create(BuffType.Dizzy, 0.5, 3, dizzy))
            value = m:GetBuffValue(BuffType.Dizzy)");
        // AdditionBuffAttribute stored 0.3 at index 1 of additionBuffAtk, compared as a float to
        // three decimals.
        Assert.Equal(0.3f, bm.planeSys.additionBuffAtk[1], 3);
        Assert.Equal(3.0, System.Convert.ToDouble(Lua("value")));
        GameObject first = (GameObject)Lua("first"), second = (GameObject)Lua("second"), dizzy = (GameObject)Lua("dizzy");
        // The Dizzy buff's effect object is moved under the monster's object, 100 above its
        // centre.
        Assert.Same(bm.monsterPlaneSys.GetPlane(1).PlaneObj.transform, dizzy.transform.parent);
        Assert.Equal(new Vector3(0, 100, 0), dizzy.transform.localPosition);
        // At 0.5 s the 0.2 s Guard buff has not expired. The second Guard buff merged into it,
        // giving it value 2, and the second buff's effect object was destroyed, with nothing
        // logged.
        Frames(10, 0.05f);
        Assert.True(second == null);
        Assert.Equal(2f, bm.planeSys.buffs[0].value);
        Assert.Empty(Log());
        // By 1.5 s the merged buff has expired: one BuffDelete is logged and its effect object,
        // first, is destroyed.
        Frames(20, 0.05f);
        Assert.Empty(bm.planeSys.buffs);
        Assert.Equal(new[] { "BuffDelete 0 0 0 false " }, Log());
        Assert.True(first == null);
        // a monster's buffs run down while it fights
        Assert.True(dizzy == null);
        // The monster's 0.5 s Dizzy buff has also run down, its object destroyed and its value
        // back to 0.
        Assert.Equal(0.0, System.Convert.ToDouble(Lua("m:GetBuffValue(BuffType.Dizzy)")));
    }

    [Fact]
    public void BoomsPlayAtTheirPlaceAndScaleThenGoBackToTheirPool()
    {
        StartBattle(@"
            BattleManager.boomEffectSys:PlayBoom({x = 10, y = 20, z = 0}, 'liaoji_shouji', 2)
            BattleManager.boomEffectSys:PlayBoom({x = 0, y = 0, z = 0}, 'nothing', 1)");
        // A boom from an unknown pool reports an error and plays nothing.
        Assert.Contains("未设定对象池属性", errors);
        Transform boom = UI.Controller.UIManager.uiRoot.transform.Find("Battle/Effects/liaoji_shouji");
        Assert.Equal(new[] { "liaoji_shouji" }, Booms());
        // The boom is placed at the given point and scaled uniformly by PlayBoom's last argument,
        // 2.
        Assert.Equal(new Vector3(10, 20, 0), boom.localPosition);
        Assert.Equal(new Vector3(2, 2, 2), boom.localScale);
        // It is still active at 0.45 s and back in its pool by 0.55 s, matching the 0.5 that the
        // prelude passed as the last argument for this pool.
        Frames(9, 0.05f);
        Assert.True(boom.gameObject.activeSelf);
        Frames(2, 0.05f);
        Assert.False(boom.gameObject.activeSelf);
    }

    [Fact]
    public void GoldCoinsFlyToTheirStageThenToTheEnd()
    {
        // Only one action named 'wait' can exist, so dup is nil. wait and fly share speeds, an end
        // point and a done callback that records i and s. All three coins are born at the origin
        // heading for y 90; the fly coin has 0.1 and a Bezier path.
        StartBattle(@"
            local gm = GoldCoinManager.getInstance()
            got = {}
            local function done(go, i, s) got[#got + 1] = i .. s end
            wait = gm:AddCoinAction('wait', false)
            dup = gm:AddCoinAction('wait', true)
            fly = gm:AddCoinAction('fly', true)
            fly:InitBezierPath(true, false)
            for _, a in ipairs({wait, fly}) do
                a:InitSpeed(300, 600)
                a:InitGoldCoin(prefabs:Find('Coin'), planes, 1, done)
                a:SetEndPos({x = 660, y = 1240, z = 0})
            end
            wait:CoinBorn({x = 0, y = 0, z = 0}, {x = 0, y = 90, z = 0}, 0, 5, 'a')
            wait:CoinBorn({x = 0, y = 0, z = 0}, {x = 30, y = 90, z = 0}, 0, 6, 'b')
            fly:CoinBorn({x = 0, y = 0, z = 0}, {x = 0, y = 90, z = 0}, 0.1, 7, 'c')");
        Assert.Null(Lua("dup"));
        // After 2 s only the fly coin, 7 'c', has reached the end point.
        Frames(40, 0.05f);
        Assert.Equal("7c", Lua("table.concat(got, ',')"));
        Transform planes = UI.Controller.UIManager.uiRoot.transform.Find("Battle/Planes");
        // Both wait coins stop at y 90 until they are told to go on.
        Assert.Equal(2, planes.Cast<Transform>().Count(t => t.name == "Coin(Clone)" && t.localPosition.y == 90));
        // GotoNextStage sends the wait coins on: neither has arrived after 0.5 s, and both have
        // arrived, in birth order, after 1.25 s.
        Run("wait:GotoNextStage()");
        Frames(10, 0.05f);
        Assert.Equal("7c", Lua("table.concat(got, ',')"));
        Frames(15, 0.05f);
        Assert.Equal("7c,5a,6b", Lua("table.concat(got, ',')"));
    }
}
