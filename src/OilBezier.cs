/*
 * Animates one falling oil item. setBezier jitters the start point, derives the travel time, and
 * schedules StartPlayAnimation nIndex*nTime seconds later. StartPlayAnimation places the item at
 * the start and plays the Icon animation. After the stay time it lets Update move the item in a
 * straight line (Vector3.Lerp) to the end. On arrival the item notifies Lua through
 * OilBehaviorComplete and resets its state.
 */
#undef UNITY_EDITOR_WIN
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Utils;

using SLua;


using UI;



using UI.Controller;

// 挖油
[CustomLuaClass]
internal class OilBezier : MonoBehaviour
{
    private bool _bStart;
    private Vector3 _startpos;
    private Vector3 _endpos;
    private float _nTime;
    private float _nJourney = 0;
    private float _nTotalTime;
    private float _nStayTime;

    //第一滴落入oilHole防止数据重复、、控制油弹出动画
    public bool _bLastOil;

    private void Awake()
    {
        // The Icon Animator stays off until StartPlayAnimation enables and rebinds it.
        transform.Find("Icon").GetComponent<Animator>().enabled = false;
    }

    public void setBezier(Vector3 startPos, Vector3 endPos, int nIndex, float nTime, float nStayTime, int totalCount)
    {
        if (nIndex == totalCount)
        {
            _bLastOil = true;
        }

        int range = totalCount;
        int range2 = totalCount;
        System.Random random1 = new System.Random(Guid.NewGuid().GetHashCode());
        // Next(-range, range) returns an integer in [-totalCount, totalCount), so totalCount 20
        // moves the start by up to ±0.2. The seed is a new Guid's hash rather than the clock, so
        // generators made in the same tick differ.
        float ranX = (float)(random1.Next(0 - range, 0 + range)) / 100;
        float ranY = (float)(random1.Next(0 - range2, 0 + range2)) / 100;
        startPos = new Vector3(startPos.x + ranX, startPos.y + ranY);
        Vector3 middle = new Vector3(endPos.x, startPos.y, startPos.z);
        _startpos = startPos;
        _endpos = endPos;
        Vector3 _startpos0 = _startpos;
        _startpos0.z = 0;
        Vector3 _endpos0 = _endpos;
        _endpos0.z = 0;
        // Distance ignores z, and travel runs at 3 units per second: a distance of 6 takes 2 s.
        _nJourney = Vector3.Distance(_startpos0, _endpos0);
        _nTotalTime = _nJourney / 3;
        _nStayTime = nStayTime;

        // Invoke by method name staggers the items: item nIndex starts nIndex*nTime seconds after
        // this call.
        Invoke("StartPlayAnimation", nIndex * nTime);
    }

    private void StartPlayAnimation()
    {
        transform.Find("Icon").localPosition = new Vector3(Vector3.zero.x, Vector3.zero.y + 30,
                    transform.Find("Icon").localPosition.z);//初始定位在钻头中点

        transform.position = new Vector3(_startpos.x, _startpos.y, transform.position.z);//初始定位在钻头中点

        Animator animator = transform.Find("Icon").GetComponent<Animator>();
        animator.enabled = true;
        animator.Rebind();
        animator.Play("jinbidiaoluoAnimation");

        Invoke("StartBezier", _nStayTime);
    }

    private void changeFreameSpeed()
    {

    }

    private void StartBezier()
    {
        _bStart = true;
    }

    private void Update()
    {
        if (_bStart)
        {
            Vector3 target = Vector3.zero;
            _nTime += Time.deltaTime;

            // Lerp clamps t to 1, so the position lands exactly on _endpos and the 0.01 check then
            // passes. This holds even when distance 0 makes _nTotalTime 0.
            Vector3 finalPosition = Vector3.Lerp(_startpos, _endpos, _nTime / _nTotalTime);

            transform.position = new Vector3(finalPosition.x, finalPosition.y, transform.position.z);

            if (Mathf.Abs(finalPosition.x - _endpos.x) <= 0.01 && Mathf.Abs(finalPosition.y - _endpos.y) <= 0.01)
            {
                clearOilBezierData();
            }
        }
    }

    private void clearOilBezierData()
    {
        // Lua is told first. Then the state is reset, including _bLastOil, and any pending Invoke
        // is cancelled.
        UIManager.CallLuaFuncCall("OilBehaviorComplete", gameObject);
        _startpos = Vector3.zero;
        _endpos = Vector3.zero;
        _bStart = false;
        _nTime = 0f;
        _nStayTime = 0f;
        _bLastOil = false;
        CancelInvoke();
    }
}
