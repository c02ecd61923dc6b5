/*
 * Tracks live bullets and routes their creation and recycling through the BulletPoolsMgr
 * singleton. A pool name becomes usable only after AddBulletPool registers it in
 * listBulletPoolNames. The GetAn... methods fetch a bullet from such a pool and cast it to a
 * subtype, and Update ticks a fetched bullet only after it has been passed to AddBullet. Update
 * calls onUpdate on every tracked bullet, then recycles those whose CanRecovery returns true.
 * ClearBullet recycles tracked bullets and deletes the pool for one name, and ClearData does the
 * same for all of them.
 */
using System;
using System.Collections.Generic;
using SLua;
using UnityEngine;
using Utils;


[CustomLuaClass]
public partial class BulletSys
{
    List<Bullet> listBullets = new List<Bullet>();
    List<string> listBulletPoolNames = new List<string>();

    /// <summary>
    /// Scratch list that Update fills and empties. recoveryBullet2 plays the same role for
    /// RecycleAllObj.
    /// </summary>
    List<Bullet> recoveryBullet = new List<Bullet>();
    List<Bullet> recoveryBullet2 = new List<Bullet>();


    public BulletSys()
    {
        //用来存放构建的子弹
        listBullets.Clear();
        listBulletPoolNames.Clear();
        recoveryBullet.Clear();
    }

    public void ClearData()
    {
        for (int i = 0; i < listBullets.Count; ++i)
        {
            var b = listBullets[i];
            if (b.bulletObj != null)
            {
                // Bullets without a bulletObj are skipped here and are just dropped when the list
                // is cleared below.
                BulletPoolsMgr.getInstance().RecycleBullet(b);
            }
        }

        for (int i = 0; i < recoveryBullet.Count; ++i)
        {
            var b = recoveryBullet[i];
            if (b.bulletObj != null)
            {
                BulletPoolsMgr.getInstance().RecycleBullet(b);
            }
        }

        for (int i = 0; i < listBulletPoolNames.Count; ++i)
        {
            var name = listBulletPoolNames[i];
            BulletPoolsMgr.getInstance().DeletePool(name);
        }

        listBullets.Clear();
        listBulletPoolNames.Clear();
        recoveryBullet.Clear();
    }


    /// <summary>
    /// 新增子弹池
    /// </summary>
    /// <param name="name">池名称</param>
    /// <param name="bulletType">池子弹类型</param>
    /// <param name="prefab">池预设</param>
    /// <param name="tfRoot">高层，用来保存池</param>
    /// <param name="count">预创建数量</param>
    /// <param name="bCreatePerFrame">是否每帧创建</param>
    public void AddBulletPool(string name, string bulletType, GameObject prefab, Transform tfRoot, int count, bool bCreatePerFrame)
    {
        // A name that is already registered is ignored, so a second call cannot replace the pool's
        // prefab, type or count.
        if (IsBulletPoolCreated(name))
        {
            return;
        }

        BulletPoolsMgr.getInstance().InitPool(name, bulletType, prefab, tfRoot, count, bCreatePerFrame);

        listBulletPoolNames.Add(name);

    }

    /// <summary>
    /// 获取一个子弹对象
    /// </summary>
    /// <param name="name">名字</param>
    /// <returns>Bullet</returns>
    public Bullet GetAnBulletObject(string name)
    {
        if (IsBulletPoolCreated(name))
        {
            return BulletPoolsMgr.getInstance().GetBullet(name);
        }

        return null;
    }

    public FollowBullet GetAnFollowBullet(string name)
    {
        Bullet b = GetAnBulletObject(name);
        if (b != null)
        {
            // The as cast returns null when the pool yields a different Bullet subtype. Callers
            // must check for null even when the pool exists.
            return b as FollowBullet;
        }
        return null;
    }

    public LineBullet GetAnLineBullet(string name)
    {
        Bullet b = GetAnBulletObject(name);
        if (b != null)
        {
            return b as LineBullet;
        }
        return null;
    }

    public MainPlaneBullet GetAnMainPlaneBullet(string name)
    {
        Bullet b = GetAnBulletObject(name);
        if (b != null)
        {
            return b as MainPlaneBullet;
        }
        return null;

    }

    public MonsterBullet GetAnMonsterBullet(string name)
    {
        Bullet b = GetAnBulletObject(name);
        if (b != null)
        {
            return b as MonsterBullet;
        }
        return null;
    }

    public RangeBullet GetAnRangeBullet(string name)
    {
        Bullet b = GetAnBulletObject(name);
        if (b != null)
        {
            return b as RangeBullet;
        }
        return null;
    }

    public SkillStageBullet GetAnSkillStageBullet(string name)
    {
        Bullet b = GetAnBulletObject(name);
        if (b != null)
        {
            return b as SkillStageBullet;
        }
        return null;
    }

    public SkillTerranMainPlaneBullet GetAnSkillTerranMainPlaneBullet(string name)
    {
        Bullet b = GetAnBulletObject(name);
        if (b != null)
        {
            return b as SkillTerranMainPlaneBullet;
        }
        return null;
    }

    public void AddBullet(Bullet bullet)
    {
        // Bullets fetched from a pool are not ticked or auto-recycled until they are added here.
        listBullets.Add(bullet);
    }

    public bool IsBulletPoolCreated(string name)
    {
        if (listBulletPoolNames.Contains(name))
        {
            return true;
        }

        return false;
    }

    public void RecycleBullet(Bullet bullet)
    {
        // Matches by reference and removes only the first occurrence. The bullet is handed back to
        // the pool even when it was not tracked.
        for (int i = 0; i < listBullets.Count; ++i)
        {
            if (listBullets[i] == bullet)
            {
                listBullets.RemoveAt(i);
                break;
            }
        }

        BulletPoolsMgr.getInstance().RecycleBullet(bullet);

    }

    public void RecycleBulletByObj(string bulletName, GameObject bulletObj)
    {
        // Matches by GameObject. A tracked bullet is recycled through its Bullet object; otherwise
        // the pool is asked to reclaim the raw object by name.
        for (int i = 0; i < listBullets.Count; ++i)
        {
            if (listBullets[i].bulletObj == bulletObj)
            {
                BulletPoolsMgr.getInstance().RecycleBullet(listBullets[i]);
                listBullets.RemoveAt(i);
                return;
            }
        }

        BulletPoolsMgr.getInstance().RecycleBulletByObj(bulletName, bulletObj);
    }

    public void RecycleAllObj(string bulletName)
    {
        recoveryBullet2.Clear();
        Bullet bullet;
        for (int i = 0; i < listBullets.Count; ++i)
        {
            // Matches are gathered first because removing from listBullets while indexing it would
            // skip elements.
            if (listBullets[i].bulletName == bulletName)
                recoveryBullet2.Add(listBullets[i]);
        }

        for (int i = 0; i < recoveryBullet2.Count; ++i)
        {
            bullet = recoveryBullet2[i];
            // Only bullets that still have a bulletObj leave listBullets. RecycleAllBullet is then
            // called on the pool manager for the whole name.
            if (bullet.bulletObj != null)
            {
                listBullets.Remove(bullet);
            }
        }
        recoveryBullet2.Clear();
        BulletPoolsMgr.getInstance().RecycleAllBullet(bulletName);
    }

    public void ClearBullet(string bulletName)
    {
        RecycleAllObj(bulletName);
        BulletPoolsMgr.getInstance().DeletePool(bulletName);
        // Unregistering the name makes IsBulletPoolCreated return false, so AddBulletPool can
        // build the pool again later.
        listBulletPoolNames.Remove(bulletName);
    }

    public void Update(float dt)
    {
        recoveryBullet.Clear();

        for (int i = 0; i < listBullets.Count; ++i)
        {
            var bullet = listBullets[i];
            bullet.onUpdate(dt);

            if (bullet.CanRecovery())
            {
                recoveryBullet.Add(bullet);
            }
        }

        // Candidates are collected first and handled after the loop, so listBullets is not
        // modified mid-iteration. Each one is returned to its pool before it is dropped from the
        // list.
        for (int i = 0; i < recoveryBullet.Count; ++i)
        {
            var bullet = recoveryBullet[i];
            BulletPoolsMgr.getInstance().RecycleBullet(bullet);
            listBullets.Remove(bullet);
        }

        recoveryBullet.Clear();

    }


}
