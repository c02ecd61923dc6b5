/*
 * Runs Lua scripts through the game's startup and checks what they did by evaluating Lua
 * expressions in the shared luaSvrManager state. LuaSceneTest builds the scene from a main script,
 * collects sound-effect log lines and logged errors, and lets tests read globals the script set.
 * LuaTests covers bound classes, reflected classes, forwarding of engine messages to the script
 * table, argument errors caught by pcall, and Program.Main. LuaCallbackTests covers C# calling Lua
 * by function name during a battle, including a missing name and a callback that raises.
 */
using System;
using System.Collections.Generic;
using SLua;
using sluaAux;
using UI.Controller;
using UnityEngine;
using Xunit;

/// <summary>Runs a main Lua script through the game's start, as the example does, and reads back its results.</summary>
public abstract class LuaSceneTest : EngineTest
{
    protected GameLauncher launcher;

    /// <summary>The sound effects played (UtilTools.PlaySoundEffect logs them) and the errors logged.</summary>
    protected readonly List<string> sounds = new List<string>();
    /// <summary>
    /// Errors are joined with no separator, so an empty string means none were logged.
    /// </summary>
    protected string errors = "";

    /// <summary>
    /// The log event is static; subscribing here and unsubscribing in Dispose keeps this handler
    /// from collecting another test's logs.
    /// </summary>
    protected LuaSceneTest() { Application.logMessageReceived += OnLog; }

    public override void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        base.Dispose();
    }

    void OnLog(string message, string trace, LogType type)
    {
        // 16 is the length of "PlaySoundEffect ", so only the effect name is kept; only
        // LogType.Error, not warnings or exceptions, is added to errors.
        if (message.StartsWith("PlaySoundEffect ")) sounds.Add(message.Substring(16));
        if (type == LogType.Error) errors += message;
    }

    protected void Start(string script)
    {
        // Tests read Awake and OnEnable results right after this returns, so Build must have run
        // them.
        launcher = GameScene.Build(script);
    }

    protected static object Lua(string expression)
    {
        // Prefixing "return " hands the expression's value back; a global that was never set comes
        // back as null.
        return luaSvrManager.getInstance().luaSvr.luaState.doString("return " + expression);
    }
}

public class LuaTests : LuaSceneTest
{
    [Fact]
    public void ScriptCallsBoundClassesStaticsPropertiesAndEnums()
    {
        Start(@"
            local M = {}
            function M:Awake()
                local tf = self.transform
                ObjectPools:InitObj('b', tf:Find('Prefabs/Bullet').gameObject, tf:Find('Pool'), 1)
                pooled = ObjectPools:GetObj('b')
                second = ObjectPools:GetObj('b')
                local ps = PlaneSys()
                ps:SetRestrainType(PlaneType.Terran, 2)
                restrained = ps:IsRestrain(0, 2)
                ps:AdditionAttribute(1, PlaneType.Terran, 0.5)
                atk = ps.additionAtk[1]
                ps.planeTemp = tf:Find('Pool')
                temp = ps.planeTemp.name
                buffCount = ps.buffs.Count
            end
            return M");
        GameObject pooled = (GameObject)Lua("pooled");
        Assert.True(pooled.activeSelf);
        // The pool was made with one object, so the second GetObj creates another, leaving two
        // children under Pool.
        Assert.NotSame(pooled, Lua("second"));
        Assert.Equal(2, UIManager.uiRoot.transform.Find("Pool").childCount);
        Assert.Equal(true, Lua("restrained"));
        Assert.Equal(0.5, (double)Lua("atk"), 3);
        Assert.Equal("Pool", Lua("temp"));
        // Lua numbers may come back as a different numeric type, so the count is converted before
        // comparing.
        Assert.Equal(0.0, Convert.ToDouble(Lua("buffCount")));
        Assert.Equal("", errors);
    }

    [Fact]
    public void ReflectedClassesAndUiRootDataAreUsable()
    {
        Start(@"
            local M = {}
            function M:Awake()
                local b = BigNumber.New('100')
                b:Add('23')
                printed = b:PrintString(2)
                big = BigNumber.New2(1.5e20):PrintString(2) .. ' ' .. BigNumber.New(777):PrintString(2)
                local data = ComponentData.Get(self.gameObject)
                tag = data.Tag
                data.Text = 'from lua'
            end
            return M");
        Assert.Equal("123", Lua("printed"));
        // 1.5e20 prints in full digits, and New also accepts a number as well as a string.
        Assert.Equal("150000000000000000000 777", Lua("big"));
        Assert.Equal("", errors);
        Assert.Equal(0.0, Convert.ToDouble(Lua("tag")));
        // self.gameObject in the script is UIManager.uiRoot, so the Text set in Lua is visible
        // here.
        Assert.Equal("from lua", ComponentData.Get(UIManager.uiRoot).Text);
    }

    [Fact]
    public void BuffTimeoutCallsBackIntoLua()
    {
        Start(@"
            Battle = {}
            function Battle:BuffDelete(s, i) deleted = ComponentData.Get(self.root).Tag .. ':' .. s .. ':' .. i end
            local M = {}
            function M:Awake()
                Battle.root = self.gameObject
                ComponentData.Get(self.gameObject).Tag = 7
                self.ps = PlaneSys()
                self.ps:AddBuff(Buff.Create(BuffType.Dizzy, 0.25, 1, nil))
            end
            function M:Update(dt) self.ps:Update(dt) end
            return M");
        // Default frames are 0.1 s: after two, 0.2 s is under the 0.25 s buff, so there is no
        // callback yet; after four, 0.4 s has passed it.
        Frames(2);
        Assert.Null(Lua("deleted"));
        Frames(2);
        Assert.Equal("1::0", Lua("deleted"));
    }

    [Fact]
    public void ScriptTableGetsEngineMessages()
    {
        Start(@"
            calls = ''
            local Base = {}
            function Base:Start() calls = calls .. 'S' end
            function Base:Update(dt) calls = calls .. 'U' total = (total or 0) + dt end
            local M = setmetatable({}, {__index = Base})
            function M:Awake() calls = calls .. 'A' end
            function M:OnEnable() calls = calls .. 'E' end
            return M");
        // Only Awake and OnEnable have run so far; Start and Update reach M from Base through the
        // __index metatable.
        Assert.Equal("AE", Lua("calls"));
        Frames(3, 0.5f);
        // Start runs once before the first Update, and total is 3 × 0.5 = 1.5.
        Assert.Equal("AESUUU", Lua("calls"));
        Assert.Equal(1.5, (double)Lua("total"), 3);
    }

    [Fact]
    public void WrongCallsRaiseLuaErrorsThatPcallCatches()
    {
        Start(@"
            local M = {}
            function M:Awake()
                local ps = PlaneSys()
                ok1, err1 = pcall(function() ps:SetRestrainType('x', 1) end)
                ok2, err2 = pcall(function() ps.SetRestrainType(nil, 0, 1) end)
                ok3, err3 = pcall(function() BigNumber.New('5'):Add(self.gameObject) end)
                after = BigNumber.New('2'):PrintString(2)
            end
            return M");
        Assert.Equal(false, Lua("ok1"));
        Assert.Equal(false, Lua("ok2"));
        Assert.Equal(false, Lua("ok3"));
        Assert.Contains("PlaneType expected", (string)Lua("err1"));
        Assert.Contains("self expected", (string)Lua("err2"));
        Assert.Contains("Add", (string)Lua("err3"));
        // Each wrong call fails inside pcall without breaking the Lua state, so later calls still
        // work.
        Assert.Equal("2", Lua("after"));
    }

    [Fact]
    public void ExampleRunsItsScriptToTheEnd()
    {
        string errors = "";
        // Anything but LogType.Log counts, so warnings fail this test too.
        Application.LogCallback onLog = (message, trace, type) => { if (type != LogType.Log) errors += message; };
        Application.logMessageReceived += onLog;
        try
        {
            Assert.Equal(0, Program.Main(new[] { System.IO.Path.Combine(AppContext.BaseDirectory, "main.lua"), "30" }));
        }
        finally
        {
            Application.logMessageReceived -= onLog;
        }
        Assert.Equal("", errors);
        Assert.Equal(true, Lua("Battle ~= nil and Battle.root ~= nil"));
    }
}

/// <summary>C# calling back into Lua through UIManager, as the battle does.</summary>
public class LuaCallbackTests : BattleSceneTest
{
    [Fact]
    public void UIManagerCallsTableFunctionsWithSelfAndGlobalsWithout()
    {
        // Each of the three bullets carries a callback name: a table method, a global function,
        // and a table that does not exist.
        StartBattle(@"
            UI = {Panel = {name = 'panel'}}
            function UI.Panel:OnShow(s, i) shown = self.name .. ComponentData.Get(root).Tag .. s .. i end
            function OnStage(s, i) staged = type(s) .. i end
            BattleManager.bulletSys:AddBulletPool('stage', 'SkillStageBullet', prefabs:Find('Bullet').gameObject, planes, 3, false)
            for i, name in ipairs({'UI.Panel:OnShow', 'OnStage', 'UI.Gone:OnShow'}) do
                local b = BattleManager.bulletSys:GetAnSkillStageBullet('stage')
                b.bulletObj:SetActive(true)
                BattleManager.bulletSys:AddBullet(b)
                b:Init(i, 0, {x = 360, y = 640}, {x = 0, y = 0}, 600, name)
            end");
        Frames(2, 0.05f);
        Assert.Equal("panel10", Lua("shown"));
        // s arrives as a string and i as 0, and the global is called without self.
        Assert.Equal("string0", Lua("staged"));
        // The missing name is the only error logged, and the other two callbacks still run.
        Assert.Equal("lua function not found: UI.Gone:OnShow", errors);
    }

    [Fact]
    public void ACallbackThatRaisesIsLoggedAndTheFrameGoesOn()
    {
        StartBattle(@"
            monster(1, 1, '100')
            function Battle:BuffDelete(s, i) error('no buff panel') end
            BattleManager.planeSys:AddBuff(Buff.Create(BuffType.Guard, 0.1, 1, nil))");
        Frames(1, 0.05f);
        Vector3 at = bm.monsterPlaneSys.GetPlane(1).PlaneObj.transform.localPosition;
        // 0.05 + 0.1 s passes the 0.1 s Guard buff, so BuffDelete runs and raises during this
        // frame.
        Frames(1, 0.1f);
        Assert.Contains("no buff panel", errors);
        Assert.Contains("stack traceback", errors);
        // The buff is removed anyway, and the monster still moves in the frame whose callback
        // raised.
        Assert.Empty(bm.planeSys.buffs);
        Assert.NotEqual(at, bm.monsterPlaneSys.GetPlane(1).PlaneObj.transform.localPosition);
    }
}
