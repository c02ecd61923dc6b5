/*
 * Keeps GoldCoinAction instances by name, creates and removes them, and ticks every registered
 * action each frame with Time.deltaTime.
 */
using System.Collections.Generic;
using SLua;
using UnityEngine;
using UnityEngine.UI;
using Utils;

[CustomExLuaClass]
public class GoldCoinManager : Singleton<GoldCoinManager>
{
    Dictionary<string, GoldCoinAction> _dicGoldCoinAction = new Dictionary<string, GoldCoinAction>();

    public GoldCoinAction AddCoinAction(string name, bool bAutoNextStage)
    {
        GoldCoinAction coinAct = new GoldCoinAction(bAutoNextStage);

        // A duplicate name logs an error and returns null. The action just built is discarded and
        // the existing one stays registered.
        if (_dicGoldCoinAction.ContainsKey(name))
        {
            Debug.LogError("已经有相同名字的CoinAction了！！！");
            return null;
        }

        _dicGoldCoinAction.Add(name, coinAct);

        return coinAct;
    }

    public GoldCoinAction GetCoinAction(string name)
    {
        if (_dicGoldCoinAction.ContainsKey(name))
        {
            return _dicGoldCoinAction[name];
        }

        return null;
    }

    public void RemoveCoinAction(string name)
    {
        if (_dicGoldCoinAction.ContainsKey(name))
        {
            // ClearData on the action destroys its coin objects before the entry is dropped.
            _dicGoldCoinAction[name].ClearData();
            _dicGoldCoinAction.Remove(name);
        }
    }

    public void ClearData()
    {
        var ie = _dicGoldCoinAction.GetEnumerator();
        // The loop is bounded by Count and advances the enumerator once per step, so every entry
        // is visited once.
        for (int i = 0; i < _dicGoldCoinAction.Count; ++i)
        {
            if (ie.MoveNext())
            {
                GoldCoinAction info = ie.Current.Value;
                if (info != null)
                {
                    info.ClearData();
                }
            }
        }

        _dicGoldCoinAction.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        var ie = _dicGoldCoinAction.GetEnumerator();
        for (int i = 0; i < _dicGoldCoinAction.Count; ++i)
        {
            if (ie.MoveNext())
            {
                GoldCoinAction info = ie.Current.Value;
                if (info != null)
                {
                    info.onUpdate(Time.deltaTime);
                }
            }
        }
    }

    void Awake()
    {
        // Starts with an empty registry; entries are added only through AddCoinAction.
        _dicGoldCoinAction.Clear();
    }
}
