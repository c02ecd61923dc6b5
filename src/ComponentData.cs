/*
 * Holds loosely typed values that Lua code reads through CustomLuaClass, attached as at most one
 * component per object.
 */
using UnityEngine;
using System.Collections.Generic;
using SLua;

[CustomLuaClass]
[DisallowMultipleComponent]
public class ComponentData : MonoBehaviour {
    public int Tag;
    public int Id;
    public int Value;
    public string Text="";
    public string Name="";
    public bool bGray = false;
    public bool bParam = false;

    public Color color = Color.white;
    public Color eColor = Color.white;
    public BigNumber bigNumber;

    public Vector3 Pos = Vector3.zero;

    /// <summary>
    /// Reuses the existing component or adds one, so repeated calls return the same instance.
    /// </summary>
    public static ComponentData Get(GameObject go)
    {
        ComponentData com = go.GetComponent<ComponentData>();

        return com != null ? com : go.AddComponent<ComponentData>();
    }

    public List<string> sParams;
    public string GetStrParam(int index)
    {
        // A null list or an out-of-range index returns an empty string, which callers cannot tell
        // apart from a stored empty string.
        if (sParams == null || index < 0 || index >= sParams.Count)
        {
            return "";
        }
        return sParams[index];
    }

    public int StrParamCount()
    {
        if(sParams == null)
        {
            return 0;
        }
        return sParams.Count;
    }

    public List<int> iParams;
    public int GetIntParam(int index)
    {
        // A null list or an out-of-range index returns 0, which looks the same as a stored 0.
        if (iParams == null || index < 0 || index >= iParams.Count)
        {
            return 0;
        }
        return iParams[index];
    }

    public int IntParamCount()
    {
        if(iParams == null)
        {
            return 0;
        }
        return iParams.Count;
    }
}
