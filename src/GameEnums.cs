/*
 * Declares the plane, plane-state, bullet and buff enums, each marked CustomLuaClass so SLua
 * exposes them to Lua.
 */
using SLua;

[CustomLuaClass]
public enum PlaneType
{
    Terran = 0,
    Mech = 1,
    Beast = 2,
    Spirit = 3,
}

[CustomLuaClass]
public enum PlaneState
{
    None,
    Creating,
    Moveing,
    MoveEnd,
    Fighting,
    GoAway,
    Shuttle,
}

[CustomLuaClass]
public enum BulletType
{
    Line,
    Follow,
}

[CustomLuaClass]
public enum BuffType
{
    Guard,
    Dizzy,
}
