/*
 * Animates pooled coin sprites in two stages and reports each arrival through a callback. A coin
 * spawned by CoinBorn first moves toward its own stage position with slowly rising speed (state
 * 1). After its delay it flies to a shared end point along a straight line or a three-point Bezier
 * (state 2). On reaching state 3 the callback fires and the coin is reset and returned to the
 * inactive list. With bAutoNextStage the step from state 1 to 2 happens as soon as the stage
 * position is reached; otherwise GotoNextStage advances the coins. Call InitSpeed before
 * InitGoldCoin so pre-created coins take the speed, and InitGoldCoin before SetEndPos, since
 * SetEndPos converts through the parent.
 */
using System.Collections.Generic;
using SLua;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Per-coin state: 0 is pooled, 1 is moving to stageFinalPos, 2 is flying to the end point and 3 is
/// finished. curUsedTime and totalTime time the state-2 flight.
/// </summary>
public class GoldCoin
{
    public Transform coin;
    public Transform coinIcon;
    public int state;
    public int iParam;
    public string sParam;

    public float speed;
    public float delay;
    public Vector3 stageFinalPos;
    public MyBezier path_bezier;

    public float curUsedTime;
    public float totalTime;
    public Vector3 startLocalPos;
}

[CustomLuaClass]
public class GoldCoinAction
{
    public delegate void MoveOverCallback(GameObject gameObject, int iParam, string sParam);
    MoveOverCallback OnComplete;

    Transform _goldCoinPrefab;
    /// <summary>
    /// 放到何处
    /// </summary>
    Transform _parent;

    /// <summary>
    /// Starting speed of each coin in state 1, in local units per second. _speed below is the
    /// constant speed that sets the state-2 flight time.
    /// </summary>
    float _goldSpeed = 300;
    float _speed = 300;

    List<GoldCoin> _listUnActiveCoin;
    List<GoldCoin> _listActiveCoin;

    List<float> _listFinalPosY;
    Vector3 _endPos;
    Vector3 _endLocalPos;

    bool bAutoNextStage;
    bool bBezier;
    bool bBezierHorizontal;

    public GoldCoinAction(bool bAutoNextStage)
    {
        _listUnActiveCoin = new List<GoldCoin>();
        _listActiveCoin = new List<GoldCoin>();
        _listFinalPosY = new List<float>();
        this.bAutoNextStage = bAutoNextStage;
    }

    public void GotoNextStage()
    {
        for (int i = 0; i < _listActiveCoin.Count; ++i)
        {
            // Every active coin advances one state, whatever state it is in. A coin still heading
            // to its stage position starts flying from where it is, and a coin already in flight
            // moves to state 3 and completes on the next update.
            _listActiveCoin[i].state++;
            StartStage(_listActiveCoin[i]);
        }
    }

    public void ClearData()
    {
        _goldCoinPrefab = null;
        if (_listUnActiveCoin.Count > 0)
        {
            for (int i = 0; i < _listUnActiveCoin.Count; ++i)
            {
                var gold = _listUnActiveCoin[i];
                GameObject.DestroyImmediate(gold.coinIcon.gameObject);
                GameObject.DestroyImmediate(gold.coin.gameObject);
            }
            _listUnActiveCoin.Clear();
        }

        if (_listActiveCoin.Count > 0)
        {
            for (int i = 0; i < _listActiveCoin.Count; ++i)
            {
                var gold = _listActiveCoin[i];
                GameObject.DestroyImmediate(gold.coinIcon.gameObject);
                GameObject.DestroyImmediate(gold.coin.gameObject);
            }
            _listActiveCoin.Clear();
        }

        _listUnActiveCoin.Clear();
        _listActiveCoin.Clear();
        _listFinalPosY.Clear();
    }

    public void InitSpeed(float goldSpeed, float preGoldMove)
    {
        _goldSpeed = goldSpeed;
        _speed = preGoldMove;
    }

    public void InitFinalPos(params float[] _params)
    {
        for (int i = 0; i < _params.Length; ++i)
        {
            float pos = _params[i];
            _listFinalPosY.Add(pos);
        }
    }

    public void InitBezierPath(bool bBezier, bool bBezierHorizontal)
    {
        this.bBezier = bBezier;
        this.bBezierHorizontal = bBezierHorizontal;
    }

    public void InitGoldCoin(Transform prefab, Transform parent, int initCount, MoveOverCallback callback)
    {
        UtilTools.ResetSpriteRenderShader(prefab);
        _goldCoinPrefab = prefab;
        _parent = parent;
        for (int i = 0; i < initCount; ++i)
        {
            var gold = CreateGoldCoin();
            _listUnActiveCoin.Add(gold);
        }
        OnComplete = callback;
    }

    public void SetEndPos(Vector3 endPos)
    {
        _endPos = endPos;
        // The end point is stored in the parent's local space, the same space in which all coin
        // positions are driven.
        _endLocalPos = _parent.InverseTransformPoint(_endPos);
    }

    GoldCoin CreateGoldCoin()
    {
        GoldCoin gold = new GoldCoin();
        gold.coin = GameObject.Instantiate<Transform>(_goldCoinPrefab, _parent);
        // The prefab must have a child named Icon, because Reset writes to it straight away.
        gold.coinIcon = gold.coin.Find("Icon");
        Reset(gold);

        return gold;
    }

    public void CoinBorn(Vector3 startPos, Vector3 stageFinalPos, float delay, int iParam, string sParam)
    {
        GoldCoin gold = null;
        if (_listUnActiveCoin.Count > 0)
        {
            // Reuses the oldest pooled coin and creates a new one only when the pool is empty.
            gold = _listUnActiveCoin[0];
            _listUnActiveCoin.RemoveAt(0);
        }
        else
        {
            gold = CreateGoldCoin();
        }

        gold.state = 1;
        gold.iParam = iParam;
        gold.sParam = sParam;
        gold.delay = delay;
        gold.stageFinalPos = stageFinalPos;
        // startPos is local to the parent. The delay is spent only after the coin reaches state 2.
        gold.coin.localPosition = startPos;

        _listActiveCoin.Add(gold);
    }

    void Reset(GoldCoin gold)
    {
        // Parks the coin at a fixed distant world position rather than deactivating it.
        gold.coin.position = new Vector3(1000, 1000, 0);
        gold.coinIcon.localPosition = new Vector3(0, 0, 0);
        gold.state = 0;
        gold.speed = _goldSpeed;
        gold.stageFinalPos = Vector3.zero;
    }

    private void CoinBehaviorByState(GoldCoin gold, float dt)
    {
        if (gold.state == 1)
        {
            gold.coin.localPosition = Vector3.MoveTowards(gold.coin.localPosition, gold.stageFinalPos, gold.speed * dt);
            // Speed grows by 100 units per second: at speed 300 and dt 0.02 the coin moves 6
            // units, and the next frame starts at 302.
            gold.speed += 100 * dt;
        }
        else if (gold.state == 2)
        {
            if (gold.delay > 0)
            {
                gold.delay -= dt;
            }
            else
            {
                gold.curUsedTime += dt;
                if (bBezier)
                {
                    Vector3 point = Vector3.zero;
                    if (gold.curUsedTime >= gold.totalTime)
                    {
                        // Once time has run out the curve is evaluated at exactly 1, so the coin
                        // lands on the end point. This also covers a zero totalTime.
                        gold.path_bezier.GetPointAtTime(1, out point);
                    }
                    else
                    {
                        gold.path_bezier.GetPointAtTime(gold.curUsedTime / gold.totalTime, out point);
                    }

                    gold.coin.localPosition = point;
                }
                else
                {
                    // Vector3.Lerp clamps its factor to 1, so an overshooting curUsedTime or a
                    // zero totalTime still ends exactly at _endLocalPos.
                    gold.coin.localPosition = Vector3.Lerp(gold.startLocalPos, _endLocalPos, gold.curUsedTime / gold.totalTime);
                }
            }
        }

        if (StateIsComplete(gold))
        {
            if (bAutoNextStage)
            {
                gold.state++;
            }
            else
            {
                // Without auto advance, a coin that has reached its stage position stays in state
                // 1 and is re-checked each frame until GotoNextStage bumps it.
                if (gold.state >= 2)
                {
                    gold.state++;
                }
            }

            StartStage(gold);
        }
    }

    /// <summary>
    /// 进入第二阶段：从当前位置飞向终点
    /// </summary>
    void StartStage(GoldCoin gold)
    {
        if (gold.state == 2 && !bBezier)
        {
            gold.startLocalPos = gold.coin.localPosition;
            gold.curUsedTime = 0f;
            gold.totalTime = Vector3.Distance(_endLocalPos, gold.coin.localPosition) / _speed;
        }
        else if (gold.state == 2 && bBezier)
        {
            // The middle control point keeps the end point but takes the coin's current x
            // (horizontal) or y, which bends the path.
            Vector3 middlePos = _endLocalPos;
            if (bBezierHorizontal)
            {
                middlePos.x = gold.coin.localPosition.x;
            }
            else
            {
                middlePos.y = gold.coin.localPosition.y;
            }

            if (gold.path_bezier == null)
            {
                gold.path_bezier = new MyBezier(gold.coin.localPosition, middlePos, _endLocalPos);
            }
            else
            {
                gold.path_bezier.Reset(gold.coin.localPosition, middlePos, _endLocalPos);
            }
            gold.curUsedTime = 0f;
            // Flight time is distance over _speed: 600 units at 300 per second gives 2 s, so half
            // a second into the flight the curve is sampled at 0.25.
            gold.totalTime = Vector3.Distance(_endLocalPos, gold.coin.localPosition) / _speed;
        }
    }

    bool IsComplete(GoldCoin gold)
    {
        if (gold.state == 3)
        {
            return true;
        }

        return false;
    }

    bool StateIsComplete(GoldCoin gold)
    {
        if (gold.state == 1)
        {
            float di = Vector3.Distance(gold.coin.localPosition, gold.stageFinalPos);
            if (di <= 1)
            {
                return true;
            }
        }
        else if (gold.state == 2 && gold.curUsedTime >= gold.totalTime)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 每帧刷新事件
    /// </summary>
    public void onUpdate(float dt)
    {
        if (_listActiveCoin == null)
            return;

        if (_listActiveCoin.Count <= 0)
            return;

        // Finished coins are gathered first and removed after the loop, so _listActiveCoin is not
        // altered while it is being indexed.
        List<GoldCoin> _listReArray = new List<GoldCoin>();
        for (int i = 0; i < _listActiveCoin.Count; ++i)
        {
            GoldCoin gold = _listActiveCoin[i];
            CoinBehaviorByState(gold, dt);

            if (IsComplete(gold))
            {
                _listReArray.Add(gold);
            }
        }

        for (int i = 0; i < _listReArray.Count; ++i)
        {
            GoldCoin gold = _listReArray[i];
            if (OnComplete != null)
            {
                OnComplete(gold.coin.gameObject, gold.iParam, gold.sParam);
            }
            // The callback runs before Reset, so it sees the coin still at its end position.
            Reset(gold);
            _listActiveCoin.Remove(gold);
            _listUnActiveCoin.Add(gold);
        }
    }
}
