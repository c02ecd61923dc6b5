-- The game's Lua side, as far as this example plays it: the table this script returns is driven by the
-- luaMonoBehaviour on the UI root (Awake, Start, Update(dt)); Battle gets the callbacks from C#.
Battle = {}

function Battle:BuffDelete(s, i)
    print("Battle:BuffDelete", ComponentData.Get(self.root).Tag, "after frames", Main.frames)
end

local Main = {}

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
end

function Main:Start()
    print("start")
end

function Main:Update(dt)
    self.frames = self.frames + 1
    self.planeSys:Update(dt)
end

return Main
