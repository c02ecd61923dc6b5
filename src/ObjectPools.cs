/*
 * Keeps named pools of GameObjects, each a list under a string key. An object that is inactive in
 * the hierarchy counts as free, and an active one counts as in use. InitObj fills a pool ahead of
 * time, and GetObj activates a free object or clones the first one when all are busy. RecycleObj
 * and RecycleAllObj deactivate objects for reuse, while DeleteObj and ClearData shrink or forget
 * pools.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPools :Utils.Singleton<ObjectPools>{

    //定义一个obj对象池容器
    public Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    public void InitObj(string name, GameObject Prefab, Transform Parent, int Number)
    {
        // A Number of zero or less creates nothing and adds no key, so GetObj for that name still
        // returns null.
        for (int i = 0; i < Number; i++)
        {
            GameObject s = MonoBehaviour.Instantiate(Prefab, Parent);
            s.SetActive(false);
            s.name = name;
            List<GameObject> temp;
            if (pools.TryGetValue(name, out temp))
            {
                temp.Add(s);
            }
            else
            {
                List<GameObject> tempList = new List<GameObject>();
                tempList.Add(s);
                pools.Add(name, tempList);
            }
        }
    }

    public GameObject GetObj(string name)
    {
        List<GameObject> temp;
        if (pools.TryGetValue(name, out temp))
        {
            for (int i = 0; i < temp.Count; i++)
            {
                // activeInHierarchy is also false for an object whose parent is inactive, so such
                // an object is handed out as free too.
                if (temp[i].activeInHierarchy == false)
                {
                    temp[i].SetActive(true);
                    return temp[i];
                }
            }
            Debug.Log(temp.Count);
            // With every object busy, the pool grows by cloning temp[0] under the same parent. For
            // example, a pool of 3 active objects gains a 4th. A key whose list DeleteObj has
            // emptied makes temp[0] throw here.
            GameObject s =MonoBehaviour.Instantiate(temp[0],temp[0].transform.parent);
            s.name = name;
            s.SetActive(false);
            temp.Add(s);
            s.SetActive(true);
            return s;
        }
        return null;      
    }
    

    public void RecycleObj(string name, GameObject obj)
    {
        List<GameObject> temp;
        if (pools.TryGetValue(name, out temp))
        {
            for (int i = 0; i < temp.Count; i++)
            {
                if (obj == temp[i])
                {
                    temp[i].SetActive(false);
                    break;
                }
            }
        }
    }

    public void RecycleAllObj(string name)
    {
        List<GameObject> temp;
        if (pools.TryGetValue(name, out temp))
        {
            for (int i = 0; i < temp.Count; i++)
            {
                temp[i].SetActive(false);              
            }
        }
    }

    public void ClearData()
    {
        // The pooled GameObjects stay in the scene; only the lists are dropped.
        pools.Clear();
    }

    public void DeleteObj(string name)
    {
        List<GameObject> temp;
        if(pools.TryGetValue(name, out temp) && temp.Count > 0)
        {
            // Takes the last-added object whether it is active or not.
            MonoBehaviour.Destroy(temp[temp.Count - 1]);
            temp.RemoveAt(temp.Count - 1);
        }
    }

}
