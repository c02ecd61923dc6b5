/*
 * Holds data for one pooled explosion, and onUpdate counts its lifetime down until it is flagged
 * for recycling.
 */
using UnityEngine;

[SLua.CustomLuaClass]
public class BoomData
{
    public int ID;
    public string PoolName;
    public Transform BoomObj;

    public int nType;
    public float Continued = 0;

    public float DelyTime = 0;

    public bool IsRecycle;

    public void onUpdate(float dt)
    {
        // If Continued is left at 0, the explosion is flagged on its first update.
        Continued -= dt;
        if (Continued <= 0)
            IsRecycle = true;
    }
}
