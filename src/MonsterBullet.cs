/*
 * Monster bullet state: tracking starts on, and the hit flags start false.
 */
using UnityEngine;


[SLua.CustomLuaClass]
public partial class MonsterBullet : Bullet
{
    private bool bTrack = true;
    private bool bHurt;
    private bool bCrit;
}
