using System.Collections.Generic;
using UnityEngine;
public class BulletSys
{
	// all the bullets
	private List<Bullet> bullets;
    private string[] keys;
	private Dictionary<string, BulletPool> bulletPools;
	// Use this for initialization
	public BulletSys()
	{
        keys = new string[]
        {
        PathInit.BulletObjPath,
        PathInit.FollowBulletObjPath,
        PathInit.LineBulletObjPath,
        PathInit.MainPlaneBulletObjPath,
        PathInit.MonsterBulletObjPath,
        PathInit.RangeBulletObjPath,
        PathInit.SkillStageBulletObjPath,
        PathInit.SkillTerranMainPlaneBulletObjPath,
        };
        bullets = new List<Bullet>();
		bulletPools = new Dictionary<string, BulletPool>();
        foreach(var i in keys)
        {
            AddBulletPool(i + "Pool",i, ResFirManage.Instance.GetGameObject(i), TransformManager.GetGameObjectPoolRootTransform(), 50);
        }
	}
    public void ClearData()
    {
        foreach(var i in bulletPools)
        {
            i.Value.RecycleAll();
        }
        bullets.Clear();
    }
    /// <summary>
    /// 添加子弹池
    /// </summary>
    /// <param name="objName">子弹池之后创建的对象名</param>
    /// <param name="obj">子弹的预制体</param>
    /// <param name="parent">子弹池的父对象</param>
    /// <param name="count">初始化子弹的数量</param>
    public void AddBulletPool(string key,string objName,GameObject obj, Transform parent, int count, bool useObjectPool = false)
	{
		BulletPool bulletPool = new BulletPool(objName ,obj, parent, count, useObjectPool);
		bulletPools.Add(key, bulletPool);
	}
    /// <summary>
    /// 获取子弹
    /// </summary>
    public Bullet GetAnBulletObject(string objName)
    {
        return bulletPools[objName + "Pool"].GetObjectFromPool() as Bullet;
    }
    /// <summary>
    /// 获取追踪子弹
    /// </summary>
    public FollowBullet GetAnFollowBullet(string objName)
	{
        return GetAnBulletObject(objName) as FollowBullet;
	}
    /// <summary>
    /// 获取直线子弹
    /// </summary>
    public LineBullet GetAnLineBullet(string objName)
    {
        return GetAnBulletObject(objName) as LineBullet;
    }
    /// <summary>
    /// 获取主角直线子弹
    /// </summary>
    public MainPlaneBullet GetAnMainPlaneBullet(string objName)
    {
        return GetAnBulletObject(objName) as MainPlaneBullet;
    }
    /// <summary>
    /// 获取怪物子弹
    /// </summary>
    public MonsterBullet GetAnMonsterBullet(string objName)
    {
        return GetAnBulletObject(objName) as MonsterBullet;
    }
    /// <summary>
    /// 获取范围子弹
    /// </summary>
    public RangeBullet GetAnRangeBullet(string objName)
    {
        return GetAnBulletObject(objName) as RangeBullet;
    }
    /// <summary>
    /// 获取技能阶段子弹
    /// </summary>
    public SkillStageBullet GetAnSkillStageBullet(string objName)
    {
        return GetAnBulletObject(objName) as SkillStageBullet;
    }
    /// <summary>
    /// 获取技能主角直线子弹
    /// </summary>
    public SkillTerranMainPlaneBullet GetAnSkillTerranMainPlaneBullet(string objName)
    {
        return GetAnBulletObject(objName) as SkillTerranMainPlaneBullet;
    }
    /// <summary>
    /// 添加子弹
    /// </summary>
    public void AddBullet(Bullet b)
	{
		bullets.Add(b);
	}
    /// <summary>
    /// 子弹池是否存在
    /// </summary>
    /// <param name="BulletPoolName">子弹池名称</param>
    /// <returns>是否存在</returns>
	public bool IsBulletPoolCreated(string BulletPoolName)
	{
		return bulletPools.ContainsKey(BulletPoolName);
	}
    /// <summary>
    /// 回收子弹到子弹池 agr：子弹对象
    /// </summary>
    public void RecycleBullet(Bullet bullet)
	{
		switch (bullet.bulletType)
		{
			case BulletType.follow:
                RecycleBulletByObj(PathInit.FollowBulletObjPath, bullet.gameObject);
				break;
            case BulletType.line:
                RecycleBulletByObj(PathInit.LineBulletObjPath, bullet.gameObject);
                break;
            case BulletType.main_plane:
                RecycleBulletByObj(PathInit.MainPlaneBulletObjPath, bullet.gameObject);
                break;
            case BulletType.monster:
                RecycleBulletByObj(PathInit.MonsterBulletObjPath, bullet.gameObject);
                break;
            case BulletType.range:
                RecycleBulletByObj(PathInit.RangeBulletObjPath, bullet.gameObject);
                break;
            case BulletType.skill_stage:
                RecycleBulletByObj(PathInit.SkillStageBulletObjPath, bullet.gameObject);
                break;
            case BulletType.skill_terran_main_plane:
                RecycleBulletByObj(PathInit.SkillTerranMainPlaneBulletObjPath, bullet.gameObject);
                break;
            default:
                RecycleBulletByObj(PathInit.BulletObjPath, bullet.gameObject);
				break;
		}
        bullets.Remove(bullet);
        bullet.Clear();
	}
    public void RecycleBulletByObj(string bulletType,GameObject obj)
    {
        bulletPools[bulletType + "Pool"].RecycleObjToPool(obj);
    }
    public void RecycleAllObj(string bulletType)
    {
        bulletPools[bulletType + "Pool"].RecycleAll();
    }
    public void ClearBullet(string bulletType)
    {
        bulletPools[bulletType + "Pool"].ClearAll();
    }
    public void Update(float deltaTime)
	{
		int count = bullets.Count;
		Bullet bullet;
		for (int i = count - 1; i >= 0; i--)
		{
			bullet = bullets[i];
			bullet.Update(deltaTime);
			if (bullet.isNeedRecycle == true)
			{
				float factor = bullet.Factor;
				bullet.action.ValueDo(factor);
				RecycleBullet(bullet);
			}
		}
	}
}
