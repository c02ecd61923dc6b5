/*
 * Rescales this object once, at the end of its first frame. The new scale is the x scale of the
 * nearest parent luaMonoBehaviour divided by _fDefaultScale. Without such a parent nothing
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// 存在问题情况: 在这2层地图结构中，如果设置2层地图的缩放为一样，则特效的缩放还是会缩放到0.7f
/// 即LuaFrame/...这一层的缩放一样
/// 
/// 当效果不对时:
/// 1.可以重新测量下默认缩放比例，即_fDefaultScale
/// 2.每个特效都不一样，更改地方比较多，不推荐
/// 
/// </summary>
public class ParticleAdjustor : MonoBehaviour
{
    public float _fDefaultScale = 0.000902109f;
    private IEnumerator SetGoScale()
    {
        //需要在最后一帧执行，否则如果在动态引入或者已经存在的情况下都会有问题
        yield return new WaitForEndOfFrame();

        var mono = gameObject.GetComponentInParent<sluaAux.luaMonoBehaviour>();
        if (mono != null)
        {
            float fScale = mono.transform.localScale.x;
            // Parent x scale 0.000902109 gives scale 1; twice that gives 2.
            transform.localScale = Vector3.one * fScale / _fDefaultScale;
        }
    }

    private void Start()
    {
        StartCoroutine(SetGoScale());
    }
}
