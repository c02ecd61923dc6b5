/*
 * Holds per-plane-type stat bonuses in two sets of four-slot arrays, indexed by (int)PlaneType:
 * one set for base additions and one for buff additions. AdditionAttribute and
 * AdditionBuffAttribute add into these arrays by a numeric stat code. The class also keeps a table
 * of which type each type counters, the pool template transforms and the list of active buffs.
 * Update ticks the buffs, and for each expired buff it destroys the effect object, tells Lua
 * "Battle:BuffDelete" and removes the buff. ClearData and ClearDataForShuttle zero every array and
 * empty the buffs.
 */
using System.Collections.Generic;
using SLua;
using UI.Controller;
using UnityEngine;

[CustomLuaClass]
public class PlaneSys {
    #region 属性

    /// <summary>
    /// Each bonus array has four slots, so any PlaneType cast to int must be 0 to 3 or indexing
    /// throws IndexOutOfRangeException.
    /// </summary>
    public float[] additionBossAtk { get; private set; }
    public float[] additionRestrain { get; private set; }       // 克制
    public float[] additionAtk { get; private set; }            // 攻击
    public float[] additionPenetrate { get; private set; }      // 穿透
    public float[] additionCritPro { get; private set; }        // 暴击概率
    public float[] additionCrit { get; private set; }           // 暴击率
    public float[] additionBulletSpeed { get; private set; }    // 子弹速度
    public float[] additionAttackSpeed { get; private set; }    // 攻击速度

    public float[] additionBulletSpeedPro { get; private set; } // 子弹速度万分比加成
    public float[] additionAttackSpeedPro { get; private set; } // 攻击速度万分比加成

    /// <summary>
    /// These buff arrays mirror the base arrays above and are filled only by AdditionBuffAttribute
    /// using the same stat codes.
    /// </summary>
    public float[] additionBuffBossAtk { get; private set; }
    public float[] additionBuffRestrain { get; private set; }       // buff克制
    public float[] additionBuffAtk { get; private set; }            // buff攻击
    public float[] additionBuffPenetrate { get; private set; }      // buff穿透
    public float[] additionBuffCritPro { get; private set; }        // buff暴击概率
    public float[] additionBuffCrit { get; private set; }           // buff暴击率
    public float[] additionBuffBulletSpeed { get; private set; }    // buff子弹速度
    public float[] additionBuffAttackSpeed { get; private set; }    // buff攻击速度

    public float[] additionBuffBulletSpeedPro { get; private set; } // buff子弹速度万分比加成
    public float[] additionBuffAttackSpeedPro { get; private set; } // buff攻击速度万分比加成

    /// <summary>
    /// AddBuff keeps at most one entry per buffType.
    /// </summary>
    public List<Buff> buffs;

    /// <summary>
    /// Indexed by the attacking type, with each value being the type it counters. Until
    /// SetRestrainType runs for a type, its entry is the enum's zero value, so IsRestrain reports
    /// that type as countering the zero-valued type.
    /// </summary>
    public PlaneType[] restrainType;                            //克制类型

    /// <summary>
    /// Stored only by SetTemp.
    /// </summary>
    public Transform planeTemp;
    public Transform playerPlaneTemp;
    public Transform enemyPlaneTemp;
    public Transform planeEffectTemp;

    #endregion

    #region 构造

    public PlaneSys()
    {
        restrainType = new PlaneType[4];

        additionBossAtk = new float[4];
        additionRestrain = new float[4];
        additionAtk = new float[4];
        additionPenetrate = new float[4];
        additionCritPro = new float[4];
        additionCrit = new float[4];
        additionBulletSpeed = new float[4];
        additionAttackSpeed = new float[4];
        additionBulletSpeedPro = new float[4];
        additionAttackSpeedPro = new float[4];

        additionBuffBossAtk = new float[4];
        additionBuffRestrain = new float[4];
        additionBuffAtk = new float[4];
        additionBuffPenetrate = new float[4];
        additionBuffCritPro = new float[4];
        additionBuffCrit = new float[4];
        additionBuffBulletSpeed = new float[4];
        additionBuffAttackSpeed = new float[4];
        additionBuffBulletSpeedPro = new float[4];
        additionBuffAttackSpeedPro = new float[4];

        buffs = new List<Buff>();
    }

    #endregion

    #region 公共方法

    /// <summary>
    /// 清理数据
    /// </summary>
    public void ClearData()
    {
        // Zeroes both bonus sets for all four types, destroys every buff's effect object and then
        // empties the buff list.
        for (int i = 0; i < 4; i++)
        {
            additionBossAtk[i] = 0.0f;
            additionRestrain[i] = 0.0f;
            additionAtk[i] = 0.0f;
            additionPenetrate[i] = 0.0f;
            additionCritPro[i] = 0.0f;
            additionCrit[i] = 0.0f;
            additionBulletSpeed[i] = 0.0f;
            additionAttackSpeed[i] = 0.0f;
            additionBulletSpeedPro[i] = 0.0f;
            additionAttackSpeedPro[i] = 0.0f;

            additionBuffBossAtk[i] = 0.0f;
            additionBuffRestrain[i] = 0.0f;
            additionBuffAtk[i] = 0.0f;
            additionBuffPenetrate[i] = 0.0f;
            additionBuffCritPro[i] = 0.0f;
            additionBuffCrit[i] = 0.0f;
            additionBuffBulletSpeed[i] = 0.0f;
            additionBuffAttackSpeed[i] = 0.0f;
            additionBuffBulletSpeedPro[i] = 0.0f;
            additionBuffAttackSpeedPro[i] = 0.0f;
        }

        for (int i = 0; i < buffs.Count; i++)
        {
            Buff buff = buffs[i];
            if (buff.buffEffect != null)
            {
                GameObject.Destroy(buff.buffEffect);
            }
        }

        buffs.Clear();
    }

    /// <summary>
    /// 清理数据
    /// </summary>
    public void ClearDataForShuttle()
    {
        // Runs the same steps as ClearData: both bonus sets are zeroed, buff effects are destroyed
        // and the buff list is emptied.
        for (int i = 0; i < 4; i++)
        {
            additionBossAtk[i] = 0.0f;
            additionRestrain[i] = 0.0f;
            additionAtk[i] = 0.0f;
            additionPenetrate[i] = 0.0f;
            additionCritPro[i] = 0.0f;
            additionCrit[i] = 0.0f;
            additionBulletSpeed[i] = 0.0f;
            additionAttackSpeed[i] = 0.0f;
            additionBulletSpeedPro[i] = 0.0f;
            additionAttackSpeedPro[i] = 0.0f;

            additionBuffBossAtk[i] = 0.0f;
            additionBuffRestrain[i] = 0.0f;
            additionBuffAtk[i] = 0.0f;
            additionBuffPenetrate[i] = 0.0f;
            additionBuffCritPro[i] = 0.0f;
            additionBuffCrit[i] = 0.0f;
            additionBuffBulletSpeed[i] = 0.0f;
            additionBuffAttackSpeed[i] = 0.0f;
            additionBuffBulletSpeedPro[i] = 0.0f;
            additionBuffAttackSpeedPro[i] = 0.0f;
        }

        for (int i = 0; i < buffs.Count; i++)
        {
            Buff buff = buffs[i];
            if (buff.buffEffect != null)
            {
                GameObject.Destroy(buff.buffEffect);
            }
        }

        buffs.Clear();
    }

    /// <summary>
    /// 设置 主类型 克制 副类型
    /// </summary>
    public void SetRestrainType(PlaneType mainType, PlaneType restrain)
    {
        // Each main type holds one countered type, so a later call for the same main type replaces
        // the earlier value.
        restrainType[(int)mainType] = restrain;
    }

    /// <summary>
    /// 是否克制目标类型
    /// </summary>
    public bool IsRestrain(PlaneType firer, PlaneType target)
    {
        if (restrainType[(int)firer] == target)
            return true;
        return false;
    }

    /// <summary>
    /// 设置对象池模板
    /// </summary>
    public void SetTemp(Transform planeTemp, Transform playerPlaneTemp, Transform enemyPlaneTemp, Transform planeEffectTemp)
    {
        this.planeTemp = planeTemp;
        this.playerPlaneTemp = playerPlaneTemp;
        this.enemyPlaneTemp = enemyPlaneTemp;
        this.planeEffectTemp = planeEffectTemp;
    }

    /// <summary>
    /// Stat codes: 0 restrain, 1 attack, 2 penetrate, 3 crit chance, 4 crit, 5 bullet speed, 6
    /// attack speed, 7 bullet speed per-ten-thousand, 8 attack speed per-ten-thousand, 9 boss
    /// attack; any other code is ignored. Values add up; for example, code 1 called twice for type
    /// index 2 with 0.1 and 0.05 leaves additionAtk[2] at 0.15.
    /// </summary>
    public void AdditionAttribute(int type, PlaneType planeType, float addition)
    {
        switch (type)
        {
            case 0:
                additionRestrain[(int)planeType] += addition;
                break;
            case 1:
                additionAtk[(int)planeType] += addition;
                break;
            case 2:
                additionPenetrate[(int)planeType] += addition;
                break;
            case 3:
                additionCritPro[(int)planeType] += addition;
                break;
            case 4:
                additionCrit[(int)planeType] += addition;
                break;
            case 5:
                additionBulletSpeed[(int)planeType] += addition;
                break;
            case 6:
                additionAttackSpeed[(int)planeType] += addition;
                break;
            case 7:
                additionBulletSpeedPro[(int)planeType] += addition;
                break;
            case 8:
                additionAttackSpeedPro[(int)planeType] += addition;
                break;
            case 9:
                additionBossAtk[(int)planeType] += addition;
                break;
        }
    }

    /// <summary>
    /// Uses the same code table as AdditionAttribute, but writes to the buff arrays. Within this
    /// class these arrays change only here and return to zero only in the two clear methods;
    /// expiring buffs in Update does not touch them.
    /// </summary>
    public void AdditionBuffAttribute(int type, PlaneType planeType, float addition)
    {
        switch (type)
        {
            case 0:
                additionBuffRestrain[(int)planeType] += addition;
                break;
            case 1:
                additionBuffAtk[(int)planeType] += addition;
                break;
            case 2:
                additionBuffPenetrate[(int)planeType] += addition;
                break;
            case 3:
                additionBuffCritPro[(int)planeType] += addition;
                break;
            case 4:
                additionBuffCrit[(int)planeType] += addition;
                break;
            case 5:
                additionBuffBulletSpeed[(int)planeType] += addition;
                break;
            case 6:
                additionBuffAttackSpeed[(int)planeType] += addition;
                break;
            case 7:
                additionBuffBulletSpeedPro[(int)planeType] += addition;
                break;
            case 8:
                additionBuffAttackSpeedPro[(int)planeType] += addition;
                break;
            case 9:
                additionBuffBossAtk[(int)planeType] += addition;
                break;
        }
    }

    public void AddBuff(Buff buff)
    {
        // If a buff of the same buffType is already active, it takes the incoming buff's data
        // through Copy. The incoming buff's own effect object is destroyed and the incoming buff
        // is not stored.
        for (int i = 0; i < buffs.Count; i++)
        {
            Buff oldBuff = buffs[i];
            if (oldBuff.buffType == buff.buffType)
            {
                oldBuff.Copy(buff);
                if (buff.buffEffect != null)
                {
                    GameObject.Destroy(buff.buffEffect);
                }
                return;
            }
        }

        buffs.Add(buff);
    }

    public GameObject GetBuffEffect(int buffType)
    {
        for (int i = 0; i < buffs.Count; i++)
        {
            Buff buff = buffs[i];
            // The int argument is compared with the enum cast to int; the first match's effect is
            // returned, or null if no such buff is active.
            if ((int)buff.buffType == buffType)
            {
                return buff.buffEffect;
            }
        }
        return null;
    }
    /// <summary>
    /// 飞机帧更新
    /// </summary>
    public void Update(float dt)
    {
        // Expired buffs are collected first and removed in a second pass, so the list is never
        // changed while it is being indexed.
        List<Buff> removebuffs = new List<Buff>();

        for (int i = 0; i < buffs.Count; i++)
        {
            Buff buff = buffs[i];
            buff.onUpdate(dt);

            if (buff.TimeOver())
            {
                removebuffs.Add(buff);
            }
        }

        for (int i = 0; i < removebuffs.Count; i++)
        {
            Buff removebuff = removebuffs[i];
            if (removebuff.buffEffect != null)
            {
                GameObject.Destroy(removebuff.buffEffect);
            }
            // For each removed buff, the buff type goes into the UI root's ComponentData Tag
            // before the Lua BuffDelete call.
            ComponentData data = ComponentData.Get(UIManager.uiRoot);
            data.Tag = (int)removebuff.buffType;
            UIManager.CallLuaFuncParam("Battle:BuffDelete", "", 0);
            buffs.Remove(removebuff);
        }
    }

    #endregion
}
