-- The game's Lua side, as far as this example plays it: the table this script returns is driven by the
-- luaMonoBehaviour on the UI root (Awake, Start, Update(dt)); Battle gets the callbacks from C#.
-- A short battle: two monsters fly in on a route and fight, the main plane fires on clicks (ClickScreen),
-- one monster dies, the other goes away.
local Main = {}

Battle = {}

local function data()
    return ComponentData.Get(Battle.root)
end

function Battle:BuffDelete(s, i)
    print("Battle:BuffDelete", data().Tag, "after frames", Main.frames)
end

function Battle:ClickScreen(s, i)
    print("Battle:ClickScreen", "frame", Main.frames)
end

function Battle:UpdateEnemyHp(s, i)
    local d = data()
    print("Battle:UpdateEnemyHp", "plane", d.Tag, "hurt", d.bigNumber:PrintString(2), "dead", d.bParam)
end

function Battle:EnemyCleared(s, i)
    print("Battle:EnemyCleared")
end

function Battle:EnemyFireSkill(go)
    print("Battle:EnemyFireSkill", "skill", data().Value, "monster", data().Tag)
end

function Battle:BossGoAway(s, i)
    print("Battle:BossGoAway", i)
end

function Main:Awake()
    Battle.root = self.gameObject
    local tf = self.transform
    ObjectPools:InitObj("bullet", tf:Find("Prefabs/Bullet").gameObject, tf:Find("Pool"), 2)
    local b = ObjectPools:GetObj("bullet")
    print("pooled", b.name, b.activeSelf)

    local hp = BigNumber.New("100")
    hp:Add("23")
    print("hp", hp:PrintString(2))

    self.planeSys = PlaneSys()
    self.planeSys:SetRestrainType(PlaneType.Terran, 1)
    self.planeSys:AdditionAttribute(1, PlaneType.Terran, 0.5)
    print("restrain", self.planeSys:IsRestrain(PlaneType.Terran, 1), "atk", self.planeSys.additionAtk[1])
    self.planeSys:AddBuff(Buff.Create(BuffType.Guard, 0.5, 1, nil))
    self.frames = 0

    -- the battle
    local planes, prefabs = tf:Find("Battle/Planes"), tf:Find("Prefabs")
    BattleManager:Init()
    BattleManager:SetParent(planes, tf:Find("Battle/Effects"))
    BattleManager.planeSys:SetTemp(planes:Find("PlaneTemp"), nil, nil, tf:Find("Battle/Effects/EffectTemp"))
    BattleManager.guardSys:Init(tf:Find("Battle/Guard"), {x = 0, y = -400}, 500, 1000)
    for _, name in ipairs({"zhuijikaihuo", "liaoji_shouji", "siwang"}) do
        BattleManager.boomEffectSys:InitBoomPool(name, prefabs:Find("Boom").gameObject, tf:Find("Battle/Effects"), 2, 0, 0.5)
    end
    BattleManager.bulletSys:AddBulletPool("MainPlaneBullet", "MainPlaneBullet", prefabs:Find("Bullet").gameObject, planes, 4, false)
    ObjectPools:InitObj("plane", prefabs:Find("Plane").gameObject, planes, 3)

    local monsters = BattleManager.monsterPlaneSys
    monsters:InitPointData("1", "2", "{(-200,700,0);(-200,400,0);(-100,300,0);}", "400", "0", "0", "{1;}", "(0,0,0)", "0", "0", "720", "0", "{}", "0")
    monsters:InitPointData("2", "2", "{(200,700,0);(200,400,0);(100,300,0);}", "400", "0", "0", "{1;}", "(0,0,0)", "0", "0", "720", "0", "{}", "0")
    monsters:InitMonsterCollis(101, 60)
    self:AddMonster(1, "200", ObjectPools:GetObj("plane"))
    -- a dead monster's plane is destroyed, so the second one is taken from the pool now and shown later
    self.second = ObjectPools:GetObj("plane")
    self.second:SetActive(false)

    local main = ObjectPools:GetObj("plane")
    main.transform.localPosition = {x = 0, y = -500, z = 0}
    BattleManager.mainPlane:UpdatePlaneBaseData(1000, main, 1, BulletType.Follow, "MainPlaneBullet", BigNumber.New("100"), 0, 2, 1500, 0.6, main.transform:Find("FirePos"))
    BattleManager.mainPlane:SetPlaneState(PlaneState.Fighting)
end

function Main:AddMonster(id, hp, go)
    go:SetActive(true)
    local m = MonsterPlane.Create(id, 101, PlaneType.Terran, id, BigNumber.New(hp), "1.5,1;", false, {x = 100, y = 100}, go, 30, 50)
    BattleManager.monsterPlaneSys:AddMonsterPlane(m)
end

function Main:Start()
    print("start")
end

function Main:Update(dt)
    self.frames = self.frames + 1
    self.planeSys:Update(dt)
    if self.frames == 90 then
        self:AddMonster(2, "300000", self.second)
    end
    if self.frames % 20 == 0 and self.frames <= 160 then
        BattleManager:ClickScreen()
    elseif self.frames == 240 then
        BattleManager.monsterPlaneSys:AllPlaneGoAway()
        print("monsters go away, left", #BattleManager.monsterPlaneSys:GetCurrMonsterPlanes())
    end
end

return Main
