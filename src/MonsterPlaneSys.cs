/*
 * Tracks the live enemy planes, the planes flying off the field, per-plane collision radii and
 * parsed route data, and keeps the shared enemy HP totals. Live planes sit in a dictionary keyed
 * by plane id, and a parallel id list lets planes be picked by position. Update ticks every live
 * plane and then every escaping plane, and it drops an escaping plane once its bGoAway flag is
 * set. Targets can be picked at random, by smallest angle from a bullet, by distance or by
 * rectangle. HP changes are passed to Lua through ComponentData on the UI root, and ClearData
 * destroys every plane object and resets all state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using SLua;
using UI.Controller;

[CustomLuaClass]
public class MonsterPlaneSys
{
    #region 属性

    public BigNumber totalMonsterHp { get; set; }
    public BigNumber curMonsterHp { get; set; }
    /// <summary>
    /// Used only by SelectPlaneByDistance, which gives it a fresh enumerator on each call.
    /// </summary>
    private Dictionary<int, MonsterPlane>.Enumerator monstersEn;

    #endregion

    #region 字段

    private Dictionary<int, MonsterPlane> _dicMonsterPlanes = new Dictionary<int, MonsterPlane>();     // 当前飞机对象字典
    private List<MonsterPlane> _listGoAwayMonsterPlanes = new List<MonsterPlane>();                     // 逃离飞机对象列表
    /// <summary>
    /// Filled by InitMonsterCollis and read by GetPlaneRadius; RemovePlane leaves it alone, and
    /// only ClearData empties it.
    /// </summary>
    private Dictionary<int, float> _dicMonsterRadius = new Dictionary<int, float>();                    // 飞机半径字典
    /// <summary>
    /// Holds the same ids as the _dicMonsterPlanes keys so that RandomAPlane can pick by list
    /// index; AddMonsterPlane and RemovePlane change both together.
    /// </summary>
    private List<int> _listPlaneId = new List<int>();        // 当前飞机Id

    /// <summary>
    /// Five candidate slots for AISelectPlane, kept in ascending angle order; an id of 0 with angle
    /// 370 marks an empty slot, and 370 is above the 180 maximum of Vector3.Angle.
    /// </summary>
    private int[] _tmpTargetId = new int[5];
    private float[] _tmpTargetAngle = new float[5];

    private Dictionary<int, MRoutePointData> _dicPoint = new Dictionary<int, MRoutePointData>();    // 飞机路线字典


    #endregion

    #region 构造 & 析构

    public MonsterPlaneSys()
    {
        _dicMonsterPlanes.Clear();
        _listGoAwayMonsterPlanes.Clear();
        _listPlaneId.Clear();
        _dicPoint.Clear();

        // HP starts at zero, so UpdateCurHp cannot raise EnemyCleared until a nonzero total is
        // set.
        totalMonsterHp = BigNumber.New("0");
        curMonsterHp = BigNumber.New("0");
    }

    #endregion

    #region 公共方法

    /// <summary>
    /// Destroys the GameObject of every live and escaping plane before the collections are cleared.
    /// Route data is dropped too, so InitPointData must run again before routes can be looked up.
    /// </summary>
    public void ClearData()
    {
        Dictionary<int, MonsterPlane>.Enumerator it = _dicMonsterPlanes.GetEnumerator();
        // The loop runs Count times and moves the enumerator once per pass; nothing changes the
        // dictionary during the loop.
        for (int i = 0; i < _dicMonsterPlanes.Count; i++)
        {
            if (it.MoveNext())
            {
                MonsterPlane monsterPlane = it.Current.Value;
                if (monsterPlane.PlaneObj != null)
                {
                    GameObject.Destroy(monsterPlane.PlaneObj);
                }
            }
        }

        if (_listGoAwayMonsterPlanes.Count > 0)
        {
            for (int i = 0; i < _listGoAwayMonsterPlanes.Count; i++)
            {
                MonsterPlane monsterPlane = _listGoAwayMonsterPlanes[i];
                if (monsterPlane.PlaneObj != null)
                {
                    GameObject.Destroy(monsterPlane.PlaneObj);
                }
            }
        }

        _dicMonsterPlanes.Clear();
        _listGoAwayMonsterPlanes.Clear();
        _listPlaneId.Clear();
        _dicMonsterRadius.Clear();

        totalMonsterHp = BigNumber.New("0");
        curMonsterHp = BigNumber.New("0");

        _dicPoint.Clear();
    }

    public void UpdateCurHp(int planeId, int firerId, Vector2 pos, BigNumber blood, BigNumber hurt, bool bCrit, bool bDead)
    {
        // The blood argument is what comes off current HP; hurt is only passed on for display.
        curMonsterHp.Sub(blood);

        // The hit details go into the UI root's ComponentData before the Lua call, and the call
        // itself passes only an empty string and 0.
        ComponentData data = ComponentData.Get(UIManager.uiRoot);
        data.Tag = planeId;
        data.Pos = pos;
        data.Name = firerId.ToString();
        data.bGray = bCrit;
        data.bParam = bDead;
        data.bigNumber = hurt;
        UIManager.CallLuaFuncParam("Battle:UpdateEnemyHp", "", 0);

        // EnemyCleared runs only when total HP compares unequal to "0" and current HP's comparison
        // with "0" gives anything but 1.
        if (totalMonsterHp.CompareOther("0") != 0 && curMonsterHp.CompareOther("0") != 1)
        {
            UIManager.CallLuaFuncParam("Battle:EnemyCleared", "", 0);
        }
    }

    /// <summary>
    /// 获取每架飞机的最大HP，与本波次所有飞机的总HP
    /// </summary>
    public BigNumber GetEveryPlaneMaxHp(string count)
    {
        // totalMonsterHp must already hold the summed HP, and count arrives as a string. The total
        // is divided by count to get the per-plane value, then rebuilt as that quotient times
        // count, and current HP is reset to a copy of the rebuilt total.
        BigNumber tmpCount = BigNumberPool.New(true, count);
        BigNumber everyPlaneMaxHp = BigNumber.Copy(totalMonsterHp);
        everyPlaneMaxHp.Des(tmpCount, false);
        
        totalMonsterHp = BigNumber.Copy(everyPlaneMaxHp);
        totalMonsterHp.Mut(tmpCount);
        curMonsterHp = BigNumber.Copy(totalMonsterHp);

        return everyPlaneMaxHp;
    }

    /// <summary>
    /// 增加怪物飞机
    /// </summary>
    public void AddMonsterPlane(MonsterPlane plane)
    {
        // Dictionary.Add throws on a duplicate id before the list append runs, so the id list gets
        // no duplicate from this path.
        _dicMonsterPlanes.Add(plane.Id, plane);
        _listPlaneId.Add(plane.Id);
    }

    /// <summary>
    /// 随机选取一架目标飞机
    /// </summary>
    public Plane RandomAPlane()
    {
        if (_dicMonsterPlanes.Count > 0)
        {
            // A new Random is seeded on each call from a GUID hash plus the frame delta and the
            // current time. The guard checks the dictionary, but the index is into _listPlaneId,
            // so the two must stay in step.
            int idx = new System.Random(Guid.NewGuid().GetHashCode() + (int)Time.deltaTime + (int)UtilTools.GetCurrentTime()).Next(0, _listPlaneId.Count);
            return _dicMonsterPlanes[_listPlaneId[idx]];
        }
        return null;
    }

    public void InitTargetAndAngle()
    {
	    // Must run before each round of InsertTargetAndAngle so that results from an earlier
	    // selection are gone.
	    for (int i = 0; i < 5; i++)
	    {
	        _tmpTargetId[i] = 0;
	        _tmpTargetAngle[i] = 370.0f;
	    }
	}

    /// <summary>
    /// 按角度从小到大插入候选目标
    /// </summary>
    public bool InsertTargetAndAngle(int id, float angle)
    {
        // Finds the first slot whose angle is larger than the new one, shifts the later slots down
        // by one (the old slot 4 falls off), and clears any shifted entry more than 20 degrees
        // above the new angle. Example: slots hold 30 and then empties, and angle 5 is inserted; 5
        // goes to slot 0 and 30 moves to slot 1, but 30-5=25>20, so slot 1 is emptied. Filled
        // slots always form a prefix.
        for (int i = 0; i < 5; i++)
        {
	        if (angle < _tmpTargetAngle[i])
	        {
	            if (i < 4)
	            {
		            _tmpTargetId[4] = _tmpTargetId[3];
		            _tmpTargetAngle[4] = _tmpTargetAngle[3];
		            if (_tmpTargetAngle[4] - angle > 20.0f)
		            {
			            _tmpTargetId[4] = 0;
			            _tmpTargetAngle[4] = 370.0f;
		            }
	            }

	            if (i < 3)
	            {
		            _tmpTargetId[3] = _tmpTargetId[2];
		            _tmpTargetAngle[3] = _tmpTargetAngle[2];
		            if (_tmpTargetAngle[3] - angle > 20.0f)
		            {
			            _tmpTargetId[3] = 0;
			            _tmpTargetAngle[3] = 370.0f;
		            }
	            }

	            if (i < 2)
	            {
		            _tmpTargetId[2] = _tmpTargetId[1];
		            _tmpTargetAngle[2] = _tmpTargetAngle[1];
		            if (_tmpTargetAngle[2] - angle > 20.0f)
		            {
			            _tmpTargetId[2] = 0;
			            _tmpTargetAngle[2] = 370.0f;
		            }
	            }

	            if (i < 1)
	            {
		            _tmpTargetId[1] = _tmpTargetId[0];
		            _tmpTargetAngle[1] = _tmpTargetAngle[0];
		            if (_tmpTargetAngle[1] - angle > 20.0f)
		            {
			            _tmpTargetId[1] = 0;
			            _tmpTargetAngle[1] = 370.0f;
		            }
	            }

	            _tmpTargetId[i] = id;
		        _tmpTargetAngle[i] = angle;
		        return true;
	        }
        }
        // Reached only when the angle is not below any of the five slots; for real angles this
        // means all five slots are full and smaller.
        return false;
    }

    /// <summary>
    /// AI使用, 就近原则
    /// </summary>
    public Plane AISelectPlane(Vector3 bulletPos)
    {
        if (_dicMonsterPlanes.Count > 0)
        {
	        InitTargetAndAngle();

            Dictionary<int, MonsterPlane>.Enumerator tmpIT = _dicMonsterPlanes.GetEnumerator();

	        // With exactly one plane it is returned without checking PlaneObj or computing an
	        // angle.
	        if (_dicMonsterPlanes.Count == 1)
	        {
		        tmpIT.MoveNext();
		        return tmpIT.Current.Value;
	        }
            
	        while (tmpIT.MoveNext())
            {
                KeyValuePair<int, MonsterPlane> it = tmpIT.Current;
                if (it.Value.PlaneObj != null)
                {
                    // The angle is measured between world up and the offset from the bullet
                    // position to the plane's local position, so 0 means straight ahead along +Y.
                    Vector3 vectorPos = it.Value.PlaneObj.transform.localPosition - bulletPos;
                    float angle = Mathf.Abs(Vector3.Angle(Vector3.up, vectorPos));

                    InsertTargetAndAngle(it.Key, Mathf.Abs(angle));
                }
            }

	        // Non-empty slots are counted. Because filled slots form a prefix, indices 0 to cnt-1
	        // are all valid, and a plane id of 0 would be counted as empty.
	        int cnt = 0;
	        for (int i = 0; i < 5; i++)
	        {
		        if (_tmpTargetId[i] > 0)
		        {
			        cnt += 1;
		        }
	        }

	        if (cnt == 1)
	        {
		        return _dicMonsterPlanes[_tmpTargetId[0]];
	        }
	        else if (cnt > 1)
	        {
		        // Picks with equal chance among up to five near-aligned candidates; if every
		        // PlaneObj was null, cnt is 0 and the method falls through to null.
		        int idx = new System.Random(Guid.NewGuid().GetHashCode() + (int)Time.deltaTime + (int)UtilTools.GetCurrentTime()).Next(0, cnt);
		        return _dicMonsterPlanes[_tmpTargetId[idx]];
            }
        }
        return null;
    }

    public Plane SelectPlaneByDistance(Vector3 bulletPos, float fDis)
    {
        if (_dicMonsterPlanes.Count > 0)
        {
            monstersEn = _dicMonsterPlanes.GetEnumerator();
            // Returns the first plane in dictionary enumeration order that lies within fDis, not
            // the nearest one.
            while (monstersEn.MoveNext())
            {
                KeyValuePair<int, MonsterPlane> it = monstersEn.Current;
                if (it.Value.PlaneObj != null)
                {
                    float tmpDis = Vector3.Distance(it.Value.PlaneObj.transform.localPosition, bulletPos);
                    if (tmpDis <= fDis)
                    {
                        return it.Value;
                    }
                }
            }
        }
        return null;
    }


    /// <summary>
    /// 删除已死亡飞机
    /// </summary>
    public void RemovePlane(int planeId)
    {
        // A missing id does nothing in either container; the radius entry and the escaping list
        // are left as they are.
        _listPlaneId.Remove(planeId);
        _dicMonsterPlanes.Remove(planeId);
    }

    private void RemoveAllPlane()
    {
        // Only empties the containers and destroys no GameObjects; AllPlaneGoAway calls it after
        // moving survivors to the escaping list.
        _listPlaneId.Clear();
        _dicMonsterPlanes.Clear();
    }

    /// <summary>
    /// 删除已逃脱飞机
    /// </summary>
    public void RemoveFormGoAwayPlane(MonsterPlane plane)
    {
        _listGoAwayMonsterPlanes.Remove(plane);
    }

    /// <summary>
    /// 通过Id取飞机
    /// </summary>
    public Plane GetPlane(int planeId)
    {
        if (_dicMonsterPlanes.ContainsKey(planeId))
        {
            return _dicMonsterPlanes[planeId];
        }
        return null;
    }


    /// <summary>
    /// With all set to true the rectangle test is skipped and every live plane is returned; each
    /// call builds a new list.
    /// </summary>
    public List<Plane> GetPlaneInRect(Rect rect,bool all)
    {
        List<Plane> needs = new List<Plane>();
        Dictionary<int, MonsterPlane>.Enumerator it = _dicMonsterPlanes.GetEnumerator();
        for (int i = 0; i < _dicMonsterPlanes.Count; i++)
        {
            if (it.MoveNext())
            {
                MonsterPlane plane = it.Current.Value;
                Rect r = plane.GetRect();
                if (all || UtilTools.InRect(rect, r))
                {
                    needs.Add(plane);
                }
            }
        }
        return needs;
    }

    public void AddBuff(int planeId,Buff buff)
    {
        // Unknown ids and dead planes are ignored without error.
        if(_dicMonsterPlanes.ContainsKey(planeId))
        {
            MonsterPlane plane = _dicMonsterPlanes[planeId];
            if (!plane.Dead())
            {
                plane.AddBuff(buff);
            }
        }
    }

    /// <summary>
    /// 飞机逃跑
    /// </summary>
    public void AllPlaneGoAway()
    {
        // Every live plane that is not dead moves to the escaping list and is told to GoAway. Then
        // both live containers are cleared, so dead planes stop being tracked here without their
        // objects being destroyed.
        for (int i = 0; i < _listPlaneId.Count; i++)
        {
            PlaneGoAway(_listPlaneId[i]);
        }
        RemoveAllPlane();
    }

    /// <summary>
    /// 飞机逃跑
    /// </summary>
    private void PlaneGoAway(int planeId)
    {
        if (_dicMonsterPlanes.ContainsKey(planeId))
        {
            MonsterPlane plane = _dicMonsterPlanes[planeId];
            if (!plane.Dead())
            {
                _listGoAwayMonsterPlanes.Add(plane);
                plane.GoAway();
            }
        }
    }

    /// <summary>
    /// 初始化点与路线数据结构(外部调用)
    /// </summary>
    public void InitPointData(string ID, string Type, string PointList, string Speed, string IsLooper, string Distance, string ScaleList, string InitDir, string WaitBeingTime, string ShotTimeInterval, string LerpSpeed, string CurvesMoveTime, string CurvesTimeList, string LoopIndex)
    {
        // Each argument arrives as a string. Floats parse with the invariant culture, so "1.5"
        // parses the same on any device locale, and malformed input makes Convert throw before
        // anything is stored. IsLooper is true only for the value 1, and the first registration of
        // a route id wins, so later calls with that id are ignored.
        int routeId = Convert.ToInt32(ID);
        if (!_dicPoint.ContainsKey(routeId))
        {
            MRoutePointData data = new MRoutePointData();
            {
                data.TacticsId = routeId;
                data.Type = Convert.ToInt32(Type);
                data.PointList = BattleTool.ParseList(PointList);
                data.Speed = Convert.ToSingle(Speed, CultureInfo.InvariantCulture);
                data.IsLooper = (Convert.ToInt16(IsLooper) == 1 ? true : false);
                data.Distance = Convert.ToSingle(Distance, CultureInfo.InvariantCulture);
                data.mScaleList = BattleTool.ParseListToFloat(ScaleList);
                data.InitDir = BattleTool.Parse(InitDir);
                data.WaitBeingTime = Convert.ToSingle(WaitBeingTime, CultureInfo.InvariantCulture);
                data.ShotTimeInterval = Convert.ToSingle(ShotTimeInterval, CultureInfo.InvariantCulture);
                data.LerpSpeed = Convert.ToSingle(LerpSpeed, CultureInfo.InvariantCulture);
                data.CurvesMoveTime = Convert.ToSingle(CurvesMoveTime, CultureInfo.InvariantCulture);
                data.CurvesTimeList = BattleTool.ParseListToFloat(CurvesTimeList);
                data.LoopIndex = Convert.ToInt16(LoopIndex);
            }
            _dicPoint.Add(data.TacticsId, data);
        }
    }
    
    public MRoutePointData GetPlaneRouteData(int ID)
    {
        if (_dicPoint.ContainsKey(ID))
        {
            return _dicPoint[ID];
        }
        return null;
    }

    public float GetPlaneRadius(int planeId)
    {
        if (_dicMonsterRadius.ContainsKey(planeId))
        {
            return _dicMonsterRadius[planeId];
        }
        // 60 is returned for any plane without a registered collision radius.
        return 60;
    }

    public void InitMonsterCollis(int planeId, int CollisionScale)
    {
        // The first CollisionScale set for an id is kept, and later calls for that id are ignored.
        if (!_dicMonsterRadius.ContainsKey(planeId))
        {
            _dicMonsterRadius[planeId] = CollisionScale;
        }
    }

    #endregion

    #region 帧方法

    /// <summary>
    /// 怪物飞机更新
    /// </summary>
    public void Update(float dt)
    {
        // Live planes update first, then escaping ones; planes whose bGoAway is set are collected
        // and removed only after the loop, so the list is not changed while being indexed.
        Dictionary<int, MonsterPlane>.Enumerator it = _dicMonsterPlanes.GetEnumerator();
        for (int i = 0; i < _dicMonsterPlanes.Count; i++)
        {
            if (it.MoveNext())
            {
                MonsterPlane plane = it.Current.Value;
                plane.onUpdate(dt);
            }
        }

        if (_listGoAwayMonsterPlanes.Count > 0)
        {
            List<MonsterPlane> tmpRemoveList = new List<MonsterPlane>();
            for (int i = 0; i < _listGoAwayMonsterPlanes.Count; i++)
            {
                MonsterPlane goAwayPlane = _listGoAwayMonsterPlanes[i];
                goAwayPlane.onUpdate(dt);

                if(goAwayPlane.bGoAway)
                {
                    // 从逃离列表中移除飞机
                    tmpRemoveList.Add(goAwayPlane);
                }
            }

            for (int i = 0; i < tmpRemoveList.Count; i++)
            {
                MonsterPlane goAwayPlane = tmpRemoveList[i];
                RemoveFormGoAwayPlane(goAwayPlane);
            }
        }
    }

    public MonsterPlane[] GetCurrMonsterPlanes()
    {
        // Returns a new array snapshot in dictionary enumeration order, so later changes to the
        // live set do not affect it.
        List<MonsterPlane> listNeedShowPlane = new List<MonsterPlane>();
        Dictionary<int, MonsterPlane>.Enumerator it = _dicMonsterPlanes.GetEnumerator();
        for (int i = 0; i < _dicMonsterPlanes.Count; i++)
        {
            if (it.MoveNext())
            {
                MonsterPlane plane = it.Current.Value;
                listNeedShowPlane.Add(plane);
            }
        }
        return listNeedShowPlane.ToArray();
    }
    #endregion
}
