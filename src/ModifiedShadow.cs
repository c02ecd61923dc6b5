/*
 * ListPool lends reusable lists through an ObjectPool that clears each list on release.
 * ModifiedShadow copies the vertex stream into such a list and lets the overridable ModifyVertices
 * change it. It then rebuilds the mesh from the list and hands the list back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

internal static class ListPool<T>
{
    private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(null, l => l.Clear());

    public static List<T> Get()
    {
        return s_ListPool.Get();
    }

    public static void Release(List<T> toRelease)
    {
        s_ListPool.Release(toRelease);
    }
}

public class ModifiedShadow : Shadow
{
    public override void ModifyMesh(VertexHelper vh)
    {
        if (!IsActive())
            return;

        var output = ListPool<UIVertex>.Get();
        vh.GetUIVertexStream(output);
        ModifyVertices(output);
        
        vh.Clear();
        vh.AddUIVertexTriangleStream(output);
        ListPool<UIVertex>.Release(output);
    }
    
    public virtual void ModifyVertices(List<UIVertex> verts)
    {
    }
    
}
