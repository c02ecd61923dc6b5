/*
 * Manages the player's sub planes, stored by plane id. It also keeps bonus tables split by
 * PlaneType and caches each type's total damage. Every table has four slots, indexed by
 * (int)PlaneType, so a PlaneType value outside 0–3 would fall outside the arrays. Sub planes are
 * registered with AddSubPlane and ticked by Update. Their damage is summed per type by
 * GetTotalSubPlaneHurt, which caches both each plane's damage and the total. ClearData and
 * ClearDataForShuttle destroy the planes' GameObjects and reset the tables and caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 子飞机系统  2017/9/8
/// </summary>
[SLua.CustomLuaClass]
public class SubPlaneSys
{
    /// <summary>
    /// Sub planes stored by PlaneId. AddSubPlane uses Dictionary.Add, so adding a duplicate id
    /// throws.
    /// </summary>
    private Dictionary<int ,SubPlane> _dicSubPlanes = new Dictionary<int, SubPlane>();

    /// <summary>
    /// The last damage value seen for each sub plane id. GetTotalSubPlaneHurt compares against it
    /// to decide whether the total needs recomputing.
    /// </summary>
    private Dictionary<int, BigNumber> _dicSubPlanesHurt = new Dictionary<int, BigNumber>();

    /// <summary>
    /// Holds one running total per PlaneType slot. It is static, so every SubPlaneSys shares it,
    /// and the constructor only fills it the first time.
    /// </summary>
    private static List<BigNumber> totalHurt = new List<BigNumber> ();

    /// <summary>
    /// 飞机对应的基础部分属性值表
    /// </summary>
    public float[] additionLabAtk { get; set; }
    public float[] additionBossAtk { get; private set; }
    public float[] additionRestrain { get; private set; }

    public float[] additionAtk { get; private set; }
    public float[] additionPenetrate { get; private set; }
    public float[] additionCritPro { get; private set; }
    public float[] additionCrit { get; private set; }
    public float[] additionBulletSpeed { get; private set; }
    public float[] additionAttackSpeed { get; private set; }
    public float[] additionBulletSpeedPro { get; private set; }
    public float[] additionAttackSpeedPro { get; private set; }

    /// <summary>
    /// 飞机对应的BUFF属性值表
    /// </summary>
    public float[] additionBuffBossAtk { get; private set; }
    public float[] additionBuffRestrain { get; private set; }

    public float[] additionBuffAtk { get; private set; }
    public float[] additionBuffPenetrate { get; private set; }
    public float[] additionBuffCritPro { get; private set; }
    public float[] additionBuffCrit { get; private set; }
    public float[] additionBuffBulletSpeed { get; private set; }
    public float[] additionBuffAttackSpeed { get; private set; }
    public float[] additionBuffBulletSpeedPro { get; private set; }
    public float[] additionBuffAttackSpeedPro { get; private set; }



    public SubPlaneSys()
    {
        _dicSubPlanes.Clear();

        // Each table holds one float per PlaneType slot, and every slot starts at 0.
        additionLabAtk = new float[4];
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

        // The Count check stops later instances from adding more entries to the shared list.
        if (totalHurt.Count == 0) {
            totalHurt.Add (BigNumberPool.New (false, "0"));
            totalHurt.Add (BigNumberPool.New (false, "0"));
            totalHurt.Add (BigNumberPool.New (false, "0"));
            totalHurt.Add (BigNumberPool.New (false, "0"));
        }

    }

    /// <summary>
    /// 清空所有缓存数据
    /// </summary>
    public void ClearData()
    {
        // Zeroes every table slot and the shared totals. The zeroed totals stay consistent only
        // because the per-plane damage cache is cleared below.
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
            totalHurt[i].SetValue("0");
        }
        // Walks the dictionary with an enumerator, stepping it Count times. Entries are removed
        // only after the loop, because Clear runs once enumeration is done.
        var iter = _dicSubPlanes.GetEnumerator();
        for (int i = 0; i < _dicSubPlanes.Count; i++)
        {
            if (iter.MoveNext())
            {
                SubPlane subPlane = iter.Current.Value;
                if (subPlane.PlaneObj != null)
                {
                    // Unity destroys the object at the end of the current frame. Until then, a
                    // caller may still see it.
                    UnityEngine.Object.Destroy(subPlane.PlaneObj);
                }
            }
        }
        _dicSubPlanes.Clear();
        _dicSubPlanesHurt.Clear();
    }

    /// <summary>
    /// Resets the same state as ClearData: the tables, the shared totals, the plane objects, and
    /// both dictionaries.
    /// </summary>
    public void ClearDataForShuttle()
    {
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
            totalHurt[i].SetValue("0");
        }
        var iter = _dicSubPlanes.GetEnumerator();
        for (int i = 0; i < _dicSubPlanes.Count; i++)
        {
            if (iter.MoveNext())
            {
                SubPlane subPlane = iter.Current.Value;
                if (subPlane.PlaneObj != null)
                {
                    UnityEngine.Object.Destroy(subPlane.PlaneObj);
                }
            }
        }
        _dicSubPlanes.Clear();
        _dicSubPlanesHurt.Clear();
    }


    /// <summary>
    /// Switches every sub plane to Shuttle and returns their GameObjects, in dictionary enumeration
    /// order. The array's length equals the number of planes. A slot is null when that plane has no
    /// object.
    /// </summary>
    public GameObject[] Shuttle()
    {
        GameObject[] results = new GameObject[_dicSubPlanes.Count];
        var iter = _dicSubPlanes.GetEnumerator();
        for (int i = 0; i < _dicSubPlanes.Count; i++)
        {
            if (iter.MoveNext())
            {
                SubPlane subPlane = iter.Current.Value;
                subPlane.planeState = PlaneState.Shuttle;
                results[i] = subPlane.PlaneObj;
            }
        }
        return results;
    }

    /// <summary>
    /// type picks the table: 0 restrain, 1 attack, 2 penetrate, 3 crit chance, 4 crit, 5 bullet
    /// speed, 6 attack speed, 7 bullet speed pro, 8 attack speed pro, 9 boss attack, 10 lab attack.
    /// Values are added on top of what is there, so calling twice with 0.1 gives 0.2. Any other
    /// type is ignored.
    /// </summary>
    public void AdditionAttribute(int type,PlaneType planeType,float addition)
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
            case 10:
                additionLabAtk[(int)planeType] += addition;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Uses the same type codes as AdditionAttribute but writes to the Buff tables. Code 10 writes
    /// to additionLabAtk.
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
            case 10:
                additionLabAtk[(int)planeType] += addition;
                break;
            default:
                break;
        }
    }

    //添加单个子飞机的属性值 根据ID
    public void AddASubPlaneAttribute(int type, int planeId, float addition) {
        // Unknown ids are ignored. Only type 8 changes anything: it adds to that one plane's
        // attack speed bonus.
        if (_dicSubPlanes.ContainsKey (planeId) == true) {
            SubPlane sub = _dicSubPlanes [planeId];

            switch (type) {
            case 8:
                sub.additionAttackSpeedPro += addition;
                break;
            default:
                break;
            }
        }
    }

    //添加单个子飞机的属性值 根据ID
    public void AddASubPlaneBuffAttribute(int type, int planeId, float addition)
    {
    }

    /// <summary>
    /// The first pass refreshes the cached damage of every plane of this type and notes whether any
    /// value changed. The sum is rebuilt only when something changed. For example, two Terran
    /// planes with damage 100 and 50 give a total of 150. If one later rises to 80, the total
    /// becomes 180. If nothing changed, the stored total is returned as it is.
    /// </summary>
    public BigNumber GetTotalSubPlaneHurt(PlaneType type) {
        bool bChange = false;
        BigNumber total = totalHurt[(int)type];

        var iter = _dicSubPlanes.GetEnumerator();
        for (int i = 0; i < _dicSubPlanes.Count; i++)
        {
            if (iter.MoveNext())
            {
                SubPlane subPlane = iter.Current.Value;
                if (subPlane.planeType == type) {

                    BigNumber hurt;
                    // The first time a plane is seen, it gets a cache entry of zero. A plane whose
                    // damage is also zero then causes no change, and the total is left as it was.
                    if (_dicSubPlanesHurt.ContainsKey (subPlane.PlaneId) == false) {
                        hurt = BigNumberPool.New (false, "0");
                        _dicSubPlanesHurt.Add (subPlane.PlaneId, hurt);
                    } else {
                        hurt = _dicSubPlanesHurt [subPlane.PlaneId];
                    }

                    BigNumber nowHurt = subPlane.GetHurt ();
                    if (hurt.Compare (nowHurt) != 0) {
                        // Writes nowHurt's value into the cached number in place, so the
                        // dictionary keeps the same object.
                        hurt.SetValue (nowHurt);
                        bChange = true;
                    }
                }
            }
        }

        if (bChange == true) {
            total.SetValue ("0");
            iter = _dicSubPlanes.GetEnumerator();
            for (int i = 0; i < _dicSubPlanes.Count; i++)
            {
                if (iter.MoveNext())
                {
                    SubPlane subPlane = iter.Current.Value;
                    if (subPlane.planeType == type) {
                        total.Add(_dicSubPlanesHurt [subPlane.PlaneId]);
                    }
                }
            }

        }

        // Returns the shared static number for this type. It changes in place on later calls and
        // on ClearData.
        return total;
    }

    public BigNumber GetHurt(int planeId) {
        if (_dicSubPlanes.ContainsKey (planeId) == true) {
            return _dicSubPlanes [planeId].GetHurt ();
        } else {
            // An unknown id returns a fresh zero each time, not a shared value.
            return BigNumber.New("0");
        }
    }

    public void AddSubPlane(SubPlane plane)
    {
        _dicSubPlanes.Add(plane.PlaneId, plane);
    }

    public void SetPlaneState(int planeId, PlaneState state)
    {
        if (_dicSubPlanes.ContainsKey(planeId) == true)
        {
            SubPlane target = _dicSubPlanes[planeId];
            if (target.planeState == state)
                return;
            target.planeState = state;
        }
    }

    public void UpdateSubPlaneBaseAttack(int planeId, BigNumber atk) {
        if (_dicSubPlanes.ContainsKey (planeId)) {
            // Writes into the plane's existing BaseAttack object rather than replacing it, so
            // every holder of that reference sees the new value.
            _dicSubPlanes [planeId].BaseAttack.SetValue (atk);
        }
    }

    public SubPlane GetSubPlane(int planeId)
    {
        if (_dicSubPlanes.ContainsKey(planeId) == true)
            return _dicSubPlanes[planeId];
        return null;
    }

    /// <summary>
    /// Forwards the frame's delta time to each sub plane's onUpdate.
    /// </summary>
    public void Update(float dt)
    {
        var iter = _dicSubPlanes.GetEnumerator();
        for (int i = 0; i < _dicSubPlanes.Count; i++)
        {
            if (iter.MoveNext())
            {
                iter.Current.Value.onUpdate(dt);
            }
        }
    }

}
