/*
 * Tracks one timed effect. onUpdate subtracts each frame's dt from the remaining time, and
 * TimeOver reports expiry once that time reaches zero or below. Copy refreshes time and value but
 * keeps the type and effect object.
 */
using UnityEngine;


[SLua.CustomLuaClass]
public class Buff
{

    public BuffType buffType;
    protected float time;
    public float value;
    public GameObject buffEffect;
    public static Buff Create(BuffType buffType, float time, float value, GameObject obj)
    {
        return new Buff()
        {
            buffType = buffType,
            time = time,
            value = value,
            buffEffect = obj
        };
    }

    public void Copy(Buff buff)
    {
        this.time = buff.time;
        this.value = buff.value;
    }

    public bool TimeOver()
    {
        if (this.time <= 0)
            return true;
        return false;
    }

    public void onUpdate(float dt)
    {
        this.time -= dt;
    }


}
