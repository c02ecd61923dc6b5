/*
 * Runs one enemy plane from spawn to exit. Create parses a skill schedule string, loads a route by
 * way id and places the object; after that, onUpdate drives a state machine once per frame. In
 * Moveing the plane follows its route type: 1 is a straight line, 2 runs through waypoints, 4 and
 * 6 follow one Bezier curve, and 5 chains three-point curves. In MoveEnd it turns toward the guard
 * circle and then switches to Fighting, where buffs tick, scheduled skills are sent to Lua and the
 * plane patrols around the point where it stopped. BeAttack and GoAway are called from outside:
 * BeAttack lowers hp and reports to monsterPlaneSys, and GoAway sends the plane off screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UI.Controller;

//敌机类(只有一种类型)
//可以攻击
//可以巡逻
//可以死亡
[SLua.CustomLuaClass]
public class MonsterPlane : Plane
{
    /// <summary>
    /// Used as the key for RemovePlane and sent to Lua as the Tag when a skill fires.
    /// </summary>
    int id;//在场景的唯一id

    public int wayId; //巡逻路线
    /// <summary>
    /// Called with Id on every frame the plane stays in MoveEnd, so it can run several times before
    /// the turn finishes.
    /// </summary>
    public delegate void MoveEndCallback(int id);  
    public MoveEndCallback moveEndCallback;
    // 技能
    List<int> skillIds;          //技能id列表
    /// <summary>
    /// The times are not intervals. skillTime keeps adding up from the start of Fighting and resets
    /// only after a full cycle. For example, "1.5,1;3.5,2;" fires skill 1 at 1.5s and skill 2 at
    /// 3.5s.
    /// </summary>
    List<float> skillTimes;      //技能时间列表(按下标可以对应，当skillTime>skillTimes[n]时,使用skillIds[n]的技能)
    int curSkillIndex;           //当前技能下标
    float skillTime;             //技能时间

    /// <summary>
    /// Set by GoAway to the unit vector pointing from the guard circle to the plane.
    /// </summary>
    Vector3 goAwayDirection;       //离开的方向
    /// <summary>
    /// Set to true only after GoAway has carried the object past the top or bottom of the screen
    /// and destroyed it.
    /// </summary>
    public bool bGoAway;          //是否离开

    /// <summary>
    /// Starts as BigNumber.Copy of the spawn value and is reduced in place by BeAttack.
    /// </summary>
    BigNumber hp;        //血

    #region 飞机路径
    public MRoutePointData mRoutePointData;
    #endregion
    /// <summary>
    /// Factory for monster planes. InitRoute runs last because it positions, scales and reads
    /// children of planeObj, and needs every field set before it.
    /// </summary>
    public static MonsterPlane Create(int id, int planeId, PlaneType type, int way, BigNumber hp, string skilllist, bool isBoss, Vector2 size, GameObject planeObj, float patrolRadius, float patrolSpeed)
    {
        MonsterPlane plane = new MonsterPlane();
        plane.id = id;
        plane.planeId = planeId;
        plane.planeType = type;
        plane.wayId = way;
        plane.hp = BigNumber.Copy(hp);
        plane._obj = planeObj;
        plane.skillIds = new List<int>();
        plane.skillTimes = new List<float>();
        plane.skillTime = 0;
        plane.curSkillIndex = 0;
        plane.bBoss = isBoss;
        plane.planeSize = size;
        plane.patrolRadius = patrolRadius;
        plane.patrolSpeed = patrolSpeed;
        plane.buffs = new List<Buff>();
        // Entries are split on ';' and each entry on ','. The empty entry left by a trailing ';'
        // is skipped, but any other entry needs both a time and an id, or data[1] throws. Times
        // are parsed with the invariant culture so "1.5" works on any locale.
        string[] skilltimes = skilllist.Split(';');   //1.5,1;3.5,2;
        for (int i = 0; i < skilltimes.Length; i++)
        {
            if (string.IsNullOrEmpty(skilltimes[i]))
                continue;
            string[] data = skilltimes[i].Split(',');
            plane.skillTimes.Add(float.Parse(data[0], System.Globalization.CultureInfo.InvariantCulture));
            plane.skillIds.Add(int.Parse(data[1]));
        }

        InitRoute(plane);
        return plane;
    }
    public int Id
    {
        get
        {
            return this.id;
        }
    }
    /// <summary>
    /// Runs one frame of the current state. PlaneMove and PlaneLookTarget read Time.deltaTime
    /// themselves, while the Fighting branch uses dt.
    /// </summary>
    public override void onUpdate(float dt)
    {
        switch (planeState)
        {
            case PlaneState.Moveing:
                PlaneMove();
                break;
            case PlaneState.MoveEnd:
                Offgas.SetActive(false);
                PlaneLookTarget();
                if (moveEndCallback != null)
                {
                    moveEndCallback(Id);
                }
                break;
            // Expired buffs are collected first and removed in a second loop, so the list is not
            // changed while it is being indexed.
            case PlaneState.Fighting:
                //攻击状态，充许释放技能
                //处理buff
                List<Buff> removeList = new List<Buff>();
                for (int i = 0; i < buffs.Count; i++)
                {
                    Buff buff = buffs[i];
                    buff.onUpdate(dt);
                    if (buff.TimeOver())
                    {
                        removeList.Add(buff);
                    }
                }
                for (int i = 0; i < removeList.Count; i++)
                {
                    Buff buff = removeList[i];
                    if (buff.buffEffect != null)
                    {
                        GameObject.Destroy(buff.buffEffect);
                    }
                    this.buffs.Remove(buff);
                }

                skillTime += dt;
                // At most one skill fires per frame, even if dt passes several thresholds. Once a
                // boss reaches the end of its list, curSkillIndex stays equal to Count and this
                // test stops it from firing again.
                if (curSkillIndex < skillIds.Count && skillTime >= skillTimes[curSkillIndex])
                {
                    int skillId = skillIds[curSkillIndex];
                    // Lua receives the skill through the ComponentData on uiRoot: Value holds the
                    // skill id and Tag holds this plane's scene id.
                    ComponentData cdata = ComponentData.Get(UIManager.uiRoot);
                    cdata.Value = skillId;
                    cdata.Tag = id;
                    UIManager.CallLuaFuncCall("Battle:EnemyFireSkill", UIManager.uiRoot);
                    curSkillIndex++;
                    // A normal monster restarts its whole schedule from time 0. For example, with
                    // times [1.5, 3.5] it fires at 1.5s, 3.5s, 5.0s, 7.0s and so on.
                    if (curSkillIndex >= skillIds.Count && (!bBoss))
                    {//怪物会重复放一套技能，boss不会
                        skillTime = 0;
                        curSkillIndex = 0;
                    }
                }
                //patrol
                PlanePatrol(dt);
                break;
            case PlaneState.GoAway:
                //走掉
                _obj.transform.localPosition += goAwayDirection * dt * 500;
                Vector2 screenSize = UtilTools.GetScreenSize();
                Vector2 pos = _obj.transform.localPosition;
                Vector2 size = _obj.GetComponent<RectTransform>().rect.size;
                if (pos.y < -screenSize.y / 2 - 50 - size.y / 2 || pos.y > screenSize.y / 2 + 50 + size.y / 2)
                {
                    GameObject.Destroy(_obj);
                    bGoAway = true;
                }
                break;
            case PlaneState.Shuttle:
                
                break;
        }
    }
    public BigNumber Hp
    {
        get
        {
            return this.hp;
        }
    }
    /// <summary>
    /// The plane counts as dead unless comparing hp with "0" returns 1, so hp of exactly zero is
    /// dead.
    /// </summary>
    public override bool Dead()
    {
        if (this.hp.CompareOther("0") != 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// srcHp keeps the hp from before the hit so the kill report can carry it. The non-lethal
    /// report passes hurt in both amount slots.
    /// </summary>
    public override void BeAttack(BigNumber hurt, int firerId, bool bCrit)
    {
        BigNumber srcHp = BigNumber.Copy(this.hp);
        this.hp.Sub(hurt);
        if (Dead())
        {
            if (IsBoss())
            {

                // The boss object is passed to BossDeadEffect and is not destroyed here.
                Utils.Singleton<BattleManager>.getInstance().BossDeadEffect(_obj, scale);
                Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.UpdateCurHp(planeId, firerId, _obj.transform.position, srcHp, hurt, bCrit, true);
                Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.RemovePlane(id);
            }
            else
            {
                Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.UpdateCurHp(planeId, firerId, _obj.transform.position, srcHp, hurt, bCrit, true);
                GameObject.Destroy(_obj);//销毁飞机体
                Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.RemovePlane(id);//销毁飞机数据
                // Unity's Destroy takes effect at the end of the frame, so PlaneObj's position can
                // still be read after the call above.
                Utils.Singleton<BattleManager>.getInstance().boomEffectSys.PlayBoom(PlaneObj.transform.localPosition, "siwang", scale);//爆炸
            }
        }
        else
        {
            Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.UpdateCurHp(planeId, firerId, _obj.transform.position, hurt, hurt, bCrit, false);
            Utils.Singleton<BattleManager>.getInstance().boomEffectSys.PlayBoom(PlaneObj.transform.localPosition, "liaoji_shouji", scale);//爆炸
        }
    }
    /// <summary>
    /// Switches to GoAway and aims straight away from the guard circle, using world positions. For
    /// a boss it also tells Lua.
    /// </summary>
    public void GoAway()
    {
        //goaway离开
        planeState = PlaneState.GoAway;
        Vector3 guardCircle = Utils.Singleton<BattleManager>.getInstance().guardSys.GetCirclePos();
        Vector3 dir = (guardCircle - PlaneObj.transform.position).normalized;

        goAwayDirection = -dir;

        if (IsBoss())
        {
            UIManager.CallLuaFuncParam("Battle:BossGoAway", "", planeId);
        }
    }
    /// <summary>
    /// Scratch vectors shared by PlaneMove, VirusMoveOneStep and PlaneLookTarget.
    /// </summary>
    Vector3 offset;
    Vector3 temp_vector;
    Vector3 next_vector;
    Vector3 tmpPos;

    //交战结束
    float TotalAngle = 0;
    /// <summary>
    /// Child object named "Offgas", found in InitRoute. It is shown while the plane travels and
    /// hidden at MoveEnd and during patrol.
    /// </summary>
    GameObject Offgas;
    /// <summary>
    /// Turns toward the guard circle at angleSpeed degrees per second. Once less than one frame's
    /// turn is left, it snaps to the final angle, saves originPos as the patrol centre and enters
    /// Fighting. For example, with angle 90, angleSpeed 600 and dt 0.016, each frame adds 9.6°, and
    /// the switch comes on frame 9, when 90 − 86.4 &lt; 9.6.
    /// </summary>
    void PlaneLookTarget()
    {
        //和盾的方向
        offset = (Utils.Singleton<BattleManager>.getInstance().guardSys.GetCirclePos() - PlaneObj.transform.position).normalized;

        // Vector3.Angle is unsigned (0–180), so the snap below picks the sign from which side of x
        // = 0 the plane is on.
        float angle = Vector3.Angle(Vector3.up, offset);
        Quaternion dir = Quaternion.FromToRotation(Vector3.up, offset);
        // Only the z part of the rotation is kept, because the plane turns only in the screen
        // plane.
        dir.x = 0;
        dir.y = 0;
        TotalAngle += angleSpeed * Time.deltaTime;
        if (angle - TotalAngle < angleSpeed * Time.deltaTime)
        {
            planeState = PlaneState.Fighting;
            originPos = PlaneObj.transform.localPosition;
            if (PlaneObj.transform.localPosition.x < 0)
            {
                PlaneObj.transform.localEulerAngles = new Vector3(0, 0, -angle);

            }
            else
            {
                PlaneObj.transform.localEulerAngles = new Vector3(0, 0, angle);
            }
        }
        else
        {
            // The Slerp factor is the share of the turn done so far, TotalAngle / angle.
            PlaneObj.transform.rotation = Quaternion.Slerp(PlaneObj.transform.rotation, dir, TotalAngle / angle);
        }
    }
    /// <summary>
    /// Patrol runs only if the Offgas child was found, and the child is hidden again on every call.
    /// </summary>
    protected override void PlanePatrol(float dt)
    {
        if (Offgas != null)
        {
            Offgas.gameObject.SetActive(false);
            base.PlanePatrol(dt);
        }
    }
    #region 路径
    /// <summary>
    /// Moves one frame along mRoutePointData. No movement happens until StartPlaneTime reaches
    /// WaitBeingTime. Each route type ends by setting MoveEnd unless it loops.
    /// </summary>
    void PlaneMove()
    {
        if (mRoutePointData != null)
        {
            StartPlaneTime += Time.deltaTime;
            if (StartPlaneTime < mRoutePointData.WaitBeingTime)
                return;

            // Type 2 moves along moveDir toward PointList[PointIndex + 1]. When it arrives, it
            // snaps to that point and aims at the next one.
            if (mRoutePointData.Type == 2)//病毒
            {
                // A non-looping route that already stands on its last point does nothing more.
                if (PointIndex == mRoutePointData.PointList.Count - 1 && mRoutePointData.IsLooper == false)
                    return;

                float moreDis = 0;
                // VirusMoveOneStep always returns moreDis as 0, so the placement below lands
                // exactly on endPos.
                int status = VirusMoveOneStep(PlaneObj.transform, mRoutePointData.PointList[PointIndex + 1], out moreDis);
                if (status == 1)//完成
                {
                    Vector3 endPos = mRoutePointData.PointList[PointIndex + 1];//临时

                    PointIndex++;
                    // At the last point a looping route aims at LoopIndex, and PointIndex becomes
                    // LoopIndex − 1 so the next target is PointList[LoopIndex]. For example, with
                    // 5 points and LoopIndex 1, after index 4 the plane heads back to index 1.
                    if (PointIndex == mRoutePointData.PointList.Count - 1)
                    {
                        if (mRoutePointData.IsLooper == true)
                        {
                            SetVirusNextDirection(mRoutePointData.PointList[PointIndex], mRoutePointData.PointList[LoopIndex], mRoutePointData.LerpSpeed);
                            Vector3 direction = mRoutePointData.PointList[LoopIndex] - mRoutePointData.PointList[PointIndex];//重改
                            moveDir = direction.normalized;
                            PointIndex = LoopIndex - 1;
                        }
                        else
                        {
                            this.planeState = PlaneState.MoveEnd;
                        }
                    }
                    else
                    {
                        SetVirusNextDirection(mRoutePointData.PointList[PointIndex], mRoutePointData.PointList[PointIndex + 1], mRoutePointData.LerpSpeed);
                        Vector3 direction = mRoutePointData.PointList[PointIndex + 1] - mRoutePointData.PointList[PointIndex];
                        PlaneObj.transform.localRotation = Quaternion.FromToRotation(Vector3.up, direction);
                        moveDir = direction.normalized;
                    }
                    //继续移动
                    tmpPos.x = moveDir.x;
                    tmpPos.y = moveDir.y;
                    tmpPos.z = 0;
                    PlaneObj.transform.localPosition = endPos + moreDis * tmpPos;
                }

                //根据moveDir计算旋转目标角度
                if (hasPreDir)
                {
                    // Blends preDir into nextDir over countRotateTime seconds. Unity's
                    // Quaternion.Lerp clamps t at 1, so the rotation holds at nextDir after that.
                    usedRotateTime += UnityEngine.Time.deltaTime;
                    Quaternion nowAngle = Quaternion.Lerp(preDir, nextDir, (usedRotateTime / countRotateTime));//Y轴

                    nowAngle.x = 0;
                    nowAngle.y = 0;
                    PlaneObj.transform.localRotation = nowAngle;
                }

            }
            else if (mRoutePointData.Type == 1)//直线
            {
                // A non-looping type 1 route goes from PointList[0] toward PointList[1] and stops
                // once less than one frame's travel is left, snapping onto PointList[1]. A looping
                // type 1 route keeps moving along moveDir and never ends.
                if (mRoutePointData.IsLooper == false)
                {
                    if (DireFlyTime > 0)
                    {
                        Vector3 endpos = PlaneObj.transform.localPosition + mRoutePointData.Speed * new Vector3(moveDir.x, moveDir.y, 0) * Time.deltaTime;
                        float routeDis = this.CalculateVector2Dis(mRoutePointData.PointList[0], mRoutePointData.PointList[1]);
                        float movedDis = this.CalculateVector2Dis(endpos, mRoutePointData.PointList[0]);
                        // Distances ignore z. For example, with a route length of 300, Speed 150
                        // and dt 0.02, it snaps once the distance moved passes 297.
                        if (routeDis - movedDis < Time.deltaTime * mRoutePointData.Speed)
                        {
                            this.PlaneObj.transform.localPosition = mRoutePointData.PointList[1];
                            this.planeState = PlaneState.MoveEnd;
                        }
                        else
                        {
                            PlaneObj.transform.localPosition = endpos;
                        }
                    }
                }
                else
                {
                    PlaneObj.transform.localPosition = PlaneObj.transform.localPosition + mRoutePointData.Speed * new Vector3(moveDir.x, moveDir.y, 0) * Time.deltaTime;
                }
            }
            else if (mRoutePointData.Type == 4 || mRoutePointData.Type == 6)//贝塞尔
            {
                // t = LiveTime / CurvesMoveTime runs over the whole PointList curve. Type 4 faces
                // along the curve by sampling the next frame's point; type 6 keeps its rotation.
                LiveTime += Time.deltaTime;
                if (LiveTime / mRoutePointData.CurvesMoveTime <= 1)
                {
                    PlaneObj.transform.localPosition = Bezier(LiveTime / mRoutePointData.CurvesMoveTime, mRoutePointData.PointList);
                    //处理旋转
                    if (LiveTime + Time.deltaTime <= mRoutePointData.CurvesMoveTime && mRoutePointData.Type == 4)
                    {
                        float nextTime = LiveTime + Time.deltaTime;
                        Vector3 offset = Bezier(nextTime / mRoutePointData.CurvesMoveTime, mRoutePointData.PointList) - PlaneObj.transform.localPosition;
                        PlaneObj.transform.localEulerAngles = new Vector3(0, 0, BattleTool.GetAngleByVector3(Vector3.up, offset.normalized));
                    }
                }
                else
                {
                    // After the time runs out, the plane snaps to the curve's end point (t = 1). A
                    // looping route then restarts from t = 0.
                    PlaneObj.transform.localPosition = Bezier(1, mRoutePointData.PointList);
                    if (mRoutePointData.IsLooper == true)
                        LiveTime = 0;
                    else
                        planeState = PlaneState.MoveEnd;
                }
            }
            else if (this.mRoutePointData.Type == 5)//组合曲线
            {
                if (isComplete == false)
                {//没有完成一
                    this.LiveTime += Time.deltaTime;
                    if (LiveTime / mRoutePointData.CurvesTimeList[CurIndex] <= 1)
                    {
                        myBezier[CurIndex].GetPointAtTime(LiveTime / mRoutePointData.CurvesTimeList[CurIndex], out temp_vector);
                        this.PlaneObj.transform.localPosition = temp_vector;
                        if (this.LiveTime + Time.deltaTime <= mRoutePointData.CurvesTimeList[this.CurIndex])
                        {
                            float nextTime = this.LiveTime + Time.deltaTime;
                            myBezier[CurIndex].GetPointAtTime(nextTime / mRoutePointData.CurvesTimeList[CurIndex], out next_vector);
                            offset = next_vector - this.PlaneObj.transform.localPosition;
                            this.PlaneObj.transform.localEulerAngles = new Vector3(0f, 0f, BattleTool.GetAngleByVector3(Vector3.up, offset.normalized));
                        }
                    }
                }

                if (LiveTime >= mRoutePointData.CurvesTimeList[CurIndex])
                {
                    isComplete = true;
                    if (CurIndex < CurGroup - 1)
                    {
                        // The facing comes from the next segment's first frame step measured from
                        // that segment's start point.
                        myBezier[CurIndex + 1].GetPointAtTime(Time.deltaTime / mRoutePointData.CurvesTimeList[CurIndex + 1], out next_vector);
                        offset = next_vector - transList[CurIndex + 1][0];
                        PlaneObj.transform.localEulerAngles = new Vector3(0, 0, BattleTool.GetAngleByVector3(Vector3.up, offset.normalized));

                        if (MultToTargetMove(transList[CurIndex + 1][0]))
                        {
                            LiveTime = 0;
                            isComplete = false;
                            CurIndex++;
                            if (CurIndex == CurGroup - 1)
                                isLastPoint = true;
                        }
                    }
                    // At the last non-looping segment, the plane enters MoveEnd and snaps to that
                    // segment's end point.
                    if (isComplete && CurIndex == CurGroup - 1 && !mRoutePointData.IsLooper)
                    {
                        this.planeState = PlaneState.MoveEnd;
                        MultToTargetMove(transList[CurIndex][2]);
                    }

                    // The LiveTime != 0 test skips the frame in which the last segment has just
                    // been entered. When the last segment ends, the plane faces and jumps to the
                    // start of segment LoopIndex.
                    if (mRoutePointData.IsLooper && CurIndex == CurGroup - 1 && isLastPoint && LiveTime != 0)
                    {
                        offset = transList[LoopIndex][0] - transList[CurIndex][2];
                        PlaneObj.transform.localEulerAngles = new Vector3(0, 0, BattleTool.GetAngleByVector3(Vector3.up, offset.normalized));
                        if (MultToTargetMove(transList[LoopIndex][0]))
                        {
                            LiveTime = 0;
                            CurIndex = LoopIndex;
                            isComplete = false;
                            isLastPoint = false;
                        }
                    }
                }
            }
        }

    }
    //病毒Type2
    int VirusMoveOneStep(Transform obj, Vector3 targetPos, out float moreDis)
    {
        // The out value is set to 0 on every path.
        moreDis = 0;

        //移一帧
        tmpPos.x = moveDir.x;
        tmpPos.y = moveDir.y;
        tmpPos.z = 0;

        // Moves one frame; the result is 1 once the plane is within one frame's travel of
        // targetPos.
        obj.localPosition = obj.localPosition + mRoutePointData.Speed * tmpPos * Time.deltaTime;
        //过
        if (Vector3.Distance(obj.localPosition, targetPos) > mRoutePointData.Speed * Time.deltaTime)
        {
            return 0;
        }

        return 1;
    }
    //Type2设置下一步方向
    void SetVirusNextDirection(Vector3 startPos, Vector3 endPos, float lerpSpeed)
    {
        // The first call sets both rotations to the same heading with a 0.01s blend, so no turn
        // shows.
        if (hasPreDir == false)
        {
            Vector3 direction = endPos - startPos;
            preDir = Quaternion.FromToRotation(Vector3.up, direction);
            nextDir = preDir;
            usedRotateTime = 0;
            countRotateTime = 0.01f;
            hasPreDir = true;
            return;
        }
        else
        {
            preDir = nextDir;
        }
        
        Vector3 direction1 = endPos - startPos;
        nextDir = Quaternion.FromToRotation(Vector3.up, direction1);
        usedRotateTime = 0;
        // Later calls blend from the previous heading. The turn time is the angle divided by
        // lerpSpeed, so 90° at LerpSpeed 180 takes 0.5s.
        countRotateTime = Quaternion.Angle(nextDir, preDir) / lerpSpeed;
    }

    //计算平面向量长度
    float CalculateVector2Dis(Vector3 startpos, Vector3 endpos)
    {
        // Zeroing z makes this the distance in the screen plane only.
        startpos.z = 0f;
        endpos.z = 0f;
        float distance = Vector3.Distance(startpos, endpos);
        return distance;
    }

    /// <summary>
    /// De Casteljau evaluation: each pass blends neighbouring points by t, leaving one fewer point,
    /// until one remains. For three points at t = 0.5 the result is 0.25·p0 + 0.5·p1 + 0.25·p2. An
    /// empty list throws at p[0].
    /// </summary>
    public Vector3 Bezier(float t, List<Vector3> p)
    {
        if(p.Count < 2)
        {
            return p[0];
        }
        List<Vector3> newp = new List<Vector3>();
        for(int i = 0; i < p.Count - 1; i++)
        {
            Vector3 end = (1 - t) * p[i] + t * p[i + 1];
            newp.Add(end);
        }
        return Bezier(t, newp);
    }
    /// <summary>
    /// Evaluates the same curve using the transforms' world positions.
    /// </summary>
    public Vector3 Bezier(float t, List<Transform> p)
    {
        if (p.Count < 2)
        {
            return p[0].position;
        }
        List<Vector3> newp = new List<Vector3>();
        for (int i = 0; i < p.Count; i++)
        {
            newp.Add(p[i].position);
        }
        return Bezier(t, newp);
    }
    /// <summary>
    /// Jumps straight to targetPos and always returns true, so every caller's wait branch finishes
    /// in the same frame.
    /// </summary>
    bool MultToTargetMove(Vector3 targetPos)
    {
        PlaneObj.transform.localPosition = targetPos;
        return true;
    }
    #endregion

    /// <summary>
    /// Loads the route and applies it to the object. It needs a child named "Offgas" under the
    /// plane, and for type 5 it builds the curve segments.
    /// </summary>
    private static void InitRoute(MonsterPlane plane)
    {
        //同一飞机类型的生命值,速度不同。
    
        plane.mRoutePointData = Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.GetPlaneRouteData(plane.wayId);

        // If no route is found, the state stays None, and onUpdate has no branch for None.
        if (plane.mRoutePointData == null)
        {
            Debug.LogError("飞机路径" + plane.wayId + "找不到，请策划配置");
            plane.planeState = PlaneState.None;
            return;
        }
       
        // Only the first scale in mScaleList is read. It sets scale and the x and y of localScale.
        plane.scale = plane.mRoutePointData.mScaleList[0];
        plane.PlaneObj.transform.localScale = new Vector3(plane.mRoutePointData.mScaleList[0], plane.mRoutePointData.mScaleList[0], 1);
        plane.LoopIndex = plane.mRoutePointData.LoopIndex;
        plane.planeState = PlaneState.Moveing;
        plane.bPatrolComplete = true;
        plane.Offgas = plane.PlaneObj.transform.Find("Offgas").gameObject;
        plane.Offgas.gameObject.SetActive(true);
        plane.LiveTime = 0;
        #region 设置路径
        if (plane.mRoutePointData.Type == 1 || plane.mRoutePointData.Type == 2)
        {
            // Types 1 and 2 start at PointList[0] facing PointList[1], so at least two points are
            // needed.
            Vector3 direction = plane.mRoutePointData.PointList[1] - plane.mRoutePointData.PointList[0];
            plane.PlaneObj.transform.localPosition = plane.mRoutePointData.PointList[0];
            plane.PlaneObj.transform.localEulerAngles = new Vector3(0, 0, BattleTool.GetAngleByVector3(Vector3.up, direction.normalized));
            plane.moveDir = direction.normalized;

            // DireFlyTime is the sum of each segment's length minus Distance, divided by Speed.
            // Points (0,0), (0,300) and (300,300) with Distance 0 and Speed 150 give 600/150 = 4.
            float totalDis = 0;
            for (int i = 0; i < plane.mRoutePointData.PointList.Count - 1; i++)
            {
                float distance = Vector2.Distance(new Vector2(plane.mRoutePointData.PointList[i].x, plane.mRoutePointData.PointList[i].y), new Vector2(plane.mRoutePointData.PointList[i + 1].x,
                plane.mRoutePointData.PointList[i + 1].y)) - plane.mRoutePointData.Distance;
                totalDis += distance;
            }
            plane.DireFlyTime = totalDis / plane.mRoutePointData.Speed; 
        }
        else if (plane.mRoutePointData.Type == 4 || plane.mRoutePointData.Type == 6)
        {
            plane.PlaneObj.transform.localPosition = plane.mRoutePointData.PointList[0];
        }
        else if (plane.mRoutePointData.Type == 5)
        {
            plane.PlaneObj.transform.localPosition = plane.mRoutePointData.PointList[0];
            // Segment i uses points 2i, 2i+1 and 2i+2, so the count must be odd (2n+1). Five
            // points make two segments: 0-1-2 and 2-3-4.
            plane.CurGroup = Convert.ToInt32(Math.Floor(plane.mRoutePointData.PointList.Count / 2d));

            plane.CurIndex = 0;
            for (int i = 0; i < plane.CurGroup; i++)
            {
                MyBezier bezier = new MyBezier(plane.mRoutePointData.PointList[i * 2], plane.mRoutePointData.PointList[i * 2 + 1], plane.mRoutePointData.PointList[i * 2 + 2]);
                plane.myBezier.Add(bezier);
                plane.CacheTrList = new List<Vector3>();
                for (int ii = 0; ii < 3; ii++)
                {
                    plane.CacheTrList.Add(plane.mRoutePointData.PointList[i * 2 + ii]);
                }
                // transList keys are segment indices and each value holds that segment's three
                // points.
                plane.transList.Add(i, plane.CacheTrList);
            }
        }
        #endregion
    }

}
/// <summary>
/// Shared plane state: template id, boss flag, route bookkeeping for the movement code, patrol
/// around originPos, and a buff list holding one buff per type.
/// </summary>
[SLua.CustomLuaClass]
//飞机基类
public class Plane
{
    protected int planeId;                    //飞机模板id 
    protected bool bBoss;                    //是否是boss
    protected BulletType bulletFlyType;      //子弹飞行方式
    protected string bulletName;             //子弹ui名，使用飞机第一颗子弹

    /// <summary>
    /// Turning rate in degrees per second, used by PlaneLookTarget.
    /// </summary>
    protected float angleSpeed = 600;//角度
    

    //飞机在巡逻
    public float patrolRadius;                //巡逻半径
    protected float patrolSpeed;              //巡逻速度
    protected Vector2 curPatrolPoint;         //当前巡逻点
    /// <summary>
    /// When true, the next PlanePatrol call picks a new random point.
    /// </summary>
    protected bool bPatrolComplete;           //当前巡逻是否完成
    public Vector2 planeSize;                //飞机大小
    protected float planeScale;               //飞机缩放倍数
    protected List<Buff> buffs;
    protected GameObject _obj;
    protected Transform firePos;
    /// <summary>
    /// Centre of the patrol circle, saved when the plane enters Fighting.
    /// </summary>
    protected Vector2 originPos;

    public PlaneState planeState;   //飞机的状态

    public float scale;

    #region 路径
    public float StartPlaneTime;//开始移动,前进的计时器
    /// <summary>
    /// Index of the last waypoint reached on a type 2 route; the target is PointIndex + 1.
    /// </summary>
    public int PointIndex = 0; //当前点
    public Vector2 moveDir;//移动方向

    //Type2的参数
    public Quaternion preDir;//旋转偏移
    public Quaternion nextDir;
    public bool hasPreDir = false;
    public float countRotateTime;
    public float usedRotateTime;


    //Type4,6的参数
    public float LiveTime;
    //Type5的参数
    public bool isComplete;
    public int CurIndex;
    public int CurGroup;

    public Dictionary<int, List<Vector3>> transList = new Dictionary<int, List<Vector3>>();
    public List<MyBezier> myBezier = new List<MyBezier>();


    //多人路径模式
    public int LoopIndex;//Loop模式，到最后可以跳转到的点
    public List<Vector3> CacheTrList;
    public bool isLastPoint = false;//是否是最后一个点（Type5的循环用到）
    /// <summary>
    /// For non-looping type 1 routes, movement happens only when this is above 0.
    /// </summary>
    public float DireFlyTime;
    #endregion

    public int PlaneId
    {
        get
        {
            return planeId;
        }
    }
    public PlaneType planeType
    {
        get;
        protected set;
    }
    //机体矩形区域
    public Rect GetRect()
    {
        Vector2 pos = _obj.transform.localPosition;     //回去坐标
        return new Rect(pos.x - planeSize.x / 2, pos.y - planeSize.y / 2, planeSize.x, planeSize.y);
    }
    //飞机的主体物
    public GameObject PlaneObj
    {
        get { return _obj; }
    }
    public float GetRealRadius()
    {
        // Uses the radius stored for planeId, multiplied by this plane's route scale.
        return Utils.Singleton<BattleManager>.getInstance().monsterPlaneSys.GetPlaneRadius(planeId) * scale;
    }
    /// <summary>
    /// Default for subclasses: a hit that counts but deals zero damage and is not a crit.
    /// </summary>
    public virtual BigNumber GetHurt(Plane enemy, PlaneType bulletType, out bool isHurt, out bool isCrit)
    {
        isHurt = true;
        isCrit = false;
        return BigNumber.New("0");
    }
    public virtual BigNumber GetHurt()
    {
        return BigNumber.New("0");
    }
    public virtual bool Dead()
    {
        return false;
    }
    public virtual void BeAttack(BigNumber hurt, int planeId, bool isCrit)
    {
    }
    public virtual void onUpdate(float dt)
    {
    }
    public bool IsBoss()
    {
        return bBoss;
    }
    //巡逻半径上的随机点
    protected Vector2 PatrolPoint()
    {
        // Draws an angle in [0, 2π) and returns the point on a circle of radius patrolRadius at
        // that angle. Each call seeds a new Random from a Guid hash.
        float angle = (float)(new System.Random(Guid.NewGuid().GetHashCode()).NextDouble() * (Mathf.PI * 2));
        float x = patrolRadius * Mathf.Cos(angle);
        float y = patrolRadius * Mathf.Sin(angle);
        return new Vector2(x, y);
    }
    //巡逻
    protected virtual void PlanePatrol(float dt)
    {
        if (bPatrolComplete)
        {
            Vector2 pointOffset = PatrolPoint();
            curPatrolPoint = originPos + pointOffset;
            bPatrolComplete = false;
        }
        else
        {
            _obj.transform.localPosition = Vector3.MoveTowards(_obj.transform.localPosition, curPatrolPoint, patrolSpeed * dt);
            if (Vector2.Distance(_obj.transform.localPosition, curPatrolPoint) < 0.5)
            {
                bPatrolComplete = true;
            }
        }
    }
    /// <summary>
    /// Returns the value of the first buff of this type, or 0 if there is none.
    /// </summary>
    public virtual float GetBuffValue(BuffType buffType)
    {
        for (int i = 0; i < buffs.Count; i++)
        {
            Buff buff = buffs[i];
            if (buff.buffType == buffType)
            {
                return buff.value;
            }
        }
        return 0;
    }
    /// <summary>
    /// A buff of a type already present only refreshes the old one through Copy, and the new buff's
    /// effect object is destroyed. A new type is added, and its effect is parented to the plane at
    /// its centre; Dizzy is placed 50 units above the top edge.
    /// </summary>
    public virtual void AddBuff(Buff buff)
    {
        //同类型buff只刷新数值
        for (int i = 0; i < buffs.Count; i++)
        {
            Buff old = buffs[i];
            if (old.buffType == buff.buffType)
            {
                old.Copy(buff);
                if (buff.buffEffect != null)
                {
                    GameObject.Destroy(buff.buffEffect);
                }
                return;
            }
        }
        buffs.Add(buff);
        if (buff.buffEffect != null)
        {
            buff.buffEffect.transform.SetParent(_obj.transform);
            buff.buffEffect.transform.localScale = Vector3.one;
            buff.buffEffect.transform.localPosition = Vector3.zero;
            if (buff.buffType == BuffType.Dizzy)
            {
                buff.buffEffect.transform.localPosition = new Vector3(0, planeSize.y / 2 + 50, 0);
            }
        }
    }
}

//原始曲线路径
public class MRoutePointData
{
    /// <summary>
    /// Route kind: 1 is straight, 2 runs through waypoints, 4 and 6 are single Bezier curves, and 5
    /// chains three-point curves.
    /// </summary>
    public int Type = 1;            //@1图形类型
    public int TacticsId;
    public List<Vector3> PointList = new List<Vector3>();

    //	/*=======move param*/

    //@1图形时速度
    public float Speed;

    //@1图形时 缩放倍数
    public List<float> mScaleList;

    //@1图形时 是否循环
    public bool IsLooper;

    //@1图形时 每个点到最后一个点距离
    public float Distance;

    /// <summary>
    /// Not read by MonsterPlane.
    /// </summary>
    public Vector3 InitDir;

    /// <summary>
    /// Seconds after spawn before the plane starts moving.
    /// </summary>
    public float WaitBeingTime;  //@1进场时等待时间   
    public float ShotTimeInterval;   //@1在路程中，发射子弹的时间间隔
    /// <summary>
    /// Turn rate in degrees per second for type 2 heading changes.
    /// </summary>
    public float LerpSpeed;          //算法一转换的速度

    /*================Bezier curves param===============*/
    /*================Icarus curves param===============*/
    /*================Compose curves param===============*/
    //@1贝塞尔类型参数
    public float CurvesMoveTime;    //@1移动时间
    /// <summary>
    /// For type 5, the duration in seconds of each segment, indexed like the segments.
    /// </summary>
    public List<float> CurvesTimeList = new List<float>();

    public int LoopIndex;  //@多人路径模式-下标

}
