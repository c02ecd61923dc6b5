/*
 * Keeps pools of bullets keyed by pool name, each with an idle list and an in-use list. InitPool
 * registers a pool and fills it either at once or with a single bullet. After that, Update adds
 * one bullet per unfinished pool each frame until the pool's target count is met. GetBullet hands
 * out an idle bullet or builds a new one, and the Recycle methods move bullets back to the idle
 * list. NewBullet instantiates the prefab under the pool root and wraps it in the Bullet subclass
 * named by the pool's bulletType string.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;


public class BulletPool
{
    public GameObject prefab;
    public Transform poolRoot;
    public string bulletType;
    /// <summary>
    /// count is the target size. InitPool sets it again when the pool holds fewer bullets than asked.
    /// </summary>
    public int count;//总数量
    public int poolSize;//已创建的数量

    /// <summary>
    /// Update sets this once idle plus active bullets reach count. InitPool clears it when it
    /// raises count, so Update resumes filling.
    /// </summary>
    public bool createComplete = false;
    public List<Bullet> list_active = null;
    public List<Bullet> list_unactive = null;
}

[SLua.CustomExLuaClass]
public class BulletPoolsMgr : Singleton<BulletPoolsMgr>
{
    Dictionary<string, BulletPool> pool = new Dictionary<string, BulletPool>();

    /// <summary>
    /// Enumerators and temporaries are kept as fields and reused across calls; NewBullet overwrites
    /// tmpPool2 on every call.
    /// </summary>
    System.Collections.Generic.Dictionary<string, BulletPool>.Enumerator tmpEn;
    System.Collections.Generic.Dictionary<string, BulletPool>.Enumerator tmpEn2;
    Bullet tmpBullet;
    BulletPool tmpPool;
    BulletPool tmpPool2;


    /// <summary>
    /// Returns at once while BattleManager reports GetBattleState() as true. Otherwise, each pool
    /// below its target gets one new bullet per call, which spreads instantiation over frames. A
    /// pool with target 20 and one bullet from InitPool fills over 19 calls, and the 20th call sets
    /// createComplete.
    /// </summary>
    public void Update()
    {
        if (BattleManager.getInstance().GetBattleState())
            return;

		tmpEn = this.pool.GetEnumerator();
        if (this.pool.Count > 0)
        {
            while (tmpEn.MoveNext())
            {
                tmpPool = tmpEn.Current.Value;
                if (!tmpPool.createComplete)
                {
                    // Active bullets are counted too, so bullets already handed out count toward
                    // the target.
                    if (tmpPool.list_active.Count + tmpPool.list_unactive.Count >= tmpPool.count)
                    {
                        tmpPool.createComplete = true;
                    }
                    else
                    {
                        tmpBullet = NewBullet(tmpEn.Current.Key);
                        if (tmpBullet != null)
                            tmpPool.list_unactive.Add(tmpBullet);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null when the pool name is unknown or bulletType matches none of the listed class
    /// names. The new GameObject starts inactive with unit local scale.
    /// </summary>
    private Bullet NewBullet(string poolName)
    {
        if (!pool.ContainsKey(poolName))
        {
            return null;
        }

        Bullet newObj = null;

        tmpPool2 = pool[poolName];
        
        GameObject obj = GameObject.Instantiate(tmpPool2.prefab);
        // Names follow the running poolSize: the fourth bullet made from a prefab called "Shot" is
        // named "Shot_3".
        obj.transform.name = tmpPool2.prefab.name + "_" + tmpPool2.poolSize.ToString();
        obj.transform.parent = tmpPool2.poolRoot;

        obj.transform.localScale = Vector3.one;
        obj.SetActive(false);


        tmpPool2.poolSize += 1;

        switch (tmpPool2.bulletType)
        {
            case "FollowBullet":
                newObj = FollowBullet.Create(poolName, obj);
                break;
            case "LineBullet":
                newObj = LineBullet.Create(poolName, obj);
                break;
            case "MainPlaneBullet":
                newObj = MainPlaneBullet.Create(poolName, obj);
                break;
            case "MonsterBullet":
                newObj = MonsterBullet.Create(poolName, obj);
                break;
            case "RangeBullet":
                newObj = RangeBullet.Create(poolName, obj);
                break;
            case "SkillStageBullet":
                newObj = SkillStageBullet.Create(poolName, obj);
                break;
            case "SkillTerranMainPlaneBullet":
                newObj = SkillTerranMainPlaneBullet.Create(poolName, obj);
                break;
            default:
                break;
        }

        return newObj;
    }

    //初始化对象池
    public void InitPool(string poolName, string bulletType, GameObject objTemplate, Transform tfRoot, int createCount, bool bCreatePerFrame)
    {
        // A new pool gets empty lists and its target count. An existing pool only grows: its
        // target is raised when it holds fewer bullets than createCount, and it is never lowered.
        // Prefab, root and type stay as first given.
        if (!pool.ContainsKey(poolName))
        {
            BulletPool newPool = new BulletPool();
            newPool.prefab = objTemplate;
            newPool.bulletType = bulletType;
            newPool.poolRoot = tfRoot;
            newPool.count = createCount;
            newPool.list_active = new List<Bullet>();
            newPool.list_unactive = new List<Bullet>();

            pool.Add(poolName, newPool);

            if (createCount > 0)
            {
                for (int i = 0; i < createCount; i++)
                {
                    Bullet obj = NewBullet(poolName);
                    if (obj != null)
                        newPool.list_unactive.Add(obj);
                    // With bCreatePerFrame, only the first bullet is made here and Update makes
                    // the rest one per frame. Without it, all createCount bullets are made now,
                    // and the next Update marks the pool complete.
                    if (bCreatePerFrame)
                        break;
                }
            }
        }
        else
        {
            BulletPool tmpPool = pool[poolName];
            if (tmpPool.list_active.Count + tmpPool.list_unactive.Count < createCount)
            {
                tmpPool.count = createCount;
                tmpPool.createComplete = false;
            }
        }
    }

    //获取对象
    public Bullet GetBullet(string poolName)
    {
        // Takes the first idle bullet, or builds a new one when there is none; either way the
        // bullet joins the active list. SetActive is not called here, so showing the object is up
        // to the caller. An unknown name logs an error and returns null.
        if (pool.ContainsKey(poolName))
        {
            var c = pool[poolName];
            if (c.list_unactive.Count > 0)
            {
                Bullet obj = c.list_unactive[0];
                c.list_unactive.Remove(obj);
                c.list_active.Add(obj);
                return obj;
            }
            else
            {
                Bullet newObj = NewBullet(poolName);
                c.list_active.Add(newObj);
                return newObj;
            }
        }
        else
        {
            Debug.LogError("GetObj --- 并没有一个名为 " + poolName + " 的对象池！");
            return null;
        }
    }

    //回收对象
    public void RecycleBullet(Bullet obj)
    {
        // The pool is found by the bullet's own bulletName, which Create set to the pool name. The
        // Contains checks stop a second recycle of the same bullet from listing it twice.
        if (pool.ContainsKey(obj.bulletName))
        {
            var c = pool[obj.bulletName];

            if (obj.bulletObj != null)
                obj.bulletObj.SetActive(false);
            if (c.list_active.Contains(obj))
                c.list_active.Remove(obj);
            if (!c.list_unactive.Contains(obj))
                c.list_unactive.Add(obj);
        }
        else
        {
            Debug.LogError("RecycleObj --- 并没有一个名为 " + obj.bulletName + " 的对象池！");
        }
    }

    //回收对象
    public void RecycleBulletByObj(string poolName, GameObject bulletObj)
    {
        if (pool.ContainsKey(poolName))
        {
            var c = pool[poolName];

            Bullet bullet = null;
            // Finds the active bullet whose GameObject is this exact object. If none matches,
            // nothing is hidden or moved.
            for(int i = 0; i < c.list_active.Count; i++)
            {
                if(c.list_active[i].bulletObj == bulletObj)
                {
                    bulletObj.SetActive(false);
                    bullet = c.list_active[i];
                    break;
                }
            }

            if (bullet != null)
            {
                if (c.list_active.Contains(bullet))
                    c.list_active.Remove(bullet);
                if (!c.list_unactive.Contains(bullet))
                    c.list_unactive.Add(bullet);
            }
        }
        else
        {
            Debug.LogError("RecycleObj --- 并没有一个名为 " + poolName + " 的对象池！");
        }
    }

    public void RecycleAllBullet(string poolName)
    {
        if (pool.ContainsKey(poolName))
        {
            var c = pool[poolName];
            Bullet bullet;
            // The loop runs over a copy because it removes entries from list_active. Afterwards,
            // every bullet that was active sits on the idle list.
            List<Bullet> list = new List<Bullet>();
            for (int i = 0; i < c.list_active.Count; i++)
            {
                list.Add(c.list_active[i]);
            }
            for (int i = 0; i < list.Count; i++)
            {
                bullet = list[i];
                c.list_active.Remove(bullet);
                c.list_unactive.Add(bullet);
            }
        }
    }

    public void ClearData()
    {
        // The keys are copied because DeletePool removes entries from the dictionary, which would
        // break iteration over pool.Keys.
        List<string> poolNames = new List<string>(this.pool.Keys);
        for (int i = 0; i < poolNames.Count; i++)
        {
            string poolName = poolNames[i];
            this.DeletePool(poolName);
        }
    }

    //删除对象池
    public void DeletePool(string poolName)
    {
        if (pool.ContainsKey(poolName))
        {
            var c = pool[poolName];
            // Destroys the GameObjects of idle and in-use bullets alike before the lists are
            // emptied and the name removed. A later InitPool with the same name then builds a
            // fresh pool.
            for (int i = 0; i < c.list_unactive.Count; i++)
            {
                if (c.list_unactive[i].bulletObj != null)
                    GameObject.Destroy(c.list_unactive[i].bulletObj);
            }
            for (int i = 0; i < c.list_active.Count; i++)
            {
                if (c.list_active[i].bulletObj != null)
                    GameObject.Destroy(c.list_active[i].bulletObj);
            }
            c.prefab = null;
            c.list_active.Clear();
            c.list_unactive.Clear();
            pool.Remove(poolName);
        }
    }
}
