/*
 * Plays pooled explosion effects and returns them to their pools once they finish. InitBoomPool
 * creates a pool through ObjectPools and stores a template BoomData (duration and pool name) under
 * the pool name. PlayBoom copies that template into a fresh BoomData for each spawned object and
 * tracks it in BoomEffect. Update advances each tracked effect and recycles the ones flagged
 * IsRecycle. ClearData recycles everything still out and deletes every registered pool, and
 * InitBoomPool must run before PlayBoom for a given name.
 */
using System;
using System.Collections.Generic;
using SLua;
using UnityEngine;
using Utils;

[CustomLuaClass]
public class BoomEffectSys
{
    GameObject boomObj;
    BoomData mboomData;

    List<BoomData> BoomEffect = new List<BoomData>();
    List<string> listBoomPoolNames = new List<string>();
    List<BoomData> recoveryBoom = new List<BoomData>();
    /// <summary>
    /// Template per pool name. Only Continued and PoolName are set, and PlayBoom copies them into
    /// each live instance.
    /// </summary>
    Dictionary<string, BoomData> _dicBoomData = new Dictionary<string, BoomData>();

    public BoomEffectSys()
    {
        //用来存放构建的爆炸
        BoomEffect.Clear();
        listBoomPoolNames.Clear();
        recoveryBoom.Clear();
        _dicBoomData.Clear();
    }

    public void ClearData()
    {
        for (int i = 0; i < BoomEffect.Count; ++i)
        {
            var data = BoomEffect[i];
            if (data.BoomObj != null)
            {
                ObjectPools.getInstance().RecycleObj(data.PoolName, data.BoomObj.gameObject);
            }
        }

        for (int i = 0; i < recoveryBoom.Count; ++i)
        {
            var data = recoveryBoom[i];
            ObjectPools.getInstance().RecycleObj(data.PoolName, data.BoomObj.gameObject);
        }

        for (int i = 0; i < listBoomPoolNames.Count; ++i)
        {
            var name = listBoomPoolNames[i];
            // Pools are deleted only after the two loops above have recycled their objects.
            ObjectPools.getInstance().DeleteObj(name);
        }

        BoomEffect.Clear();
        recoveryBoom.Clear();
        listBoomPoolNames.Clear();
        _dicBoomData.Clear();

        boomObj = null;
        mboomData = null;
    }

    public void InitBoomPool(string name, GameObject prefab, Transform tfRoot, int count, int nType, float Continued)
    {
        ObjectPools.getInstance().InitObj(name, prefab, tfRoot, count);
        listBoomPoolNames.Add(name);

        mboomData = new BoomData();
        mboomData.Continued = Continued; //爆炸持续时间
        mboomData.PoolName = name;

        // A second call with the same name replaces the template stored for that name.
        _dicBoomData[name] = mboomData;
    }

    public void PlayBoom(Vector3 pos, string name, float Scale = 1)
    {
        if (_dicBoomData.ContainsKey(name))
        {
            boomObj = GetAnBoomObject(_dicBoomData[name].PoolName);
            if (boomObj != null)
            {
                // A new BoomData per play lets several effects from the same pool run with
                // separate state. The template in _dicBoomData itself is never put into
                // BoomEffect.
                mboomData = new BoomData();
                mboomData.BoomObj = boomObj.transform;
                mboomData.Continued = _dicBoomData[name].Continued;
                mboomData.PoolName = _dicBoomData[name].PoolName;
                mboomData.IsRecycle = false;

                boomObj.transform.localScale = new Vector3(Scale, Scale, Scale);
                // pos is applied as a local position, so it is relative to the object's current
                // parent.
                boomObj.transform.localPosition = pos;
                boomObj.SetActive(true);

                BoomEffect.Add(mboomData);

            }
        }
        else
        {
            Debug.LogError("SetBoomAtr ++ 未设定对象池属性");
        }
    }

    public GameObject GetAnBoomObject(string name)
    {
        if (IsBoomPoolCreated(name))
        {
            return ObjectPools.getInstance().GetObj(name);
        }

        return null;
    }

    public bool IsBoomPoolCreated(string name)
    {
        if (listBoomPoolNames.Contains(name))
        {
            return true;
        }

        return false;
    }

    public void Update(float dt)
    {
        for (int i = 0; i < BoomEffect.Count; ++i)
        {
            var boom = BoomEffect[i];
            boom.onUpdate(dt);

            if (boom.IsRecycle)
            {
                // Recycling waits for the second loop so that BoomEffect is not shortened while it
                // is being indexed.
                recoveryBoom.Add(boom);
            }
        }

        for (int i = 0; i < recoveryBoom.Count; ++i)
        {
            var boom = recoveryBoom[i];
            ObjectPools.getInstance().RecycleObj(boom.PoolName, boom.BoomObj.gameObject);
            BoomEffect.Remove(boom);
        }

        recoveryBoom.Clear();


    }


}
