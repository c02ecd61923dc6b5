// Stand-in for Unity's UI mesh builder (UnityEngine.UI.VertexHelper, UnityEngine.UIVertex).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's UIVertex, which also carries further UV channels from uv1 up, this stub's
    /// vertex keeps only uv0.
    /// </summary>
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;
        public Vector4 tangent;
        public static UIVertex simpleVert
        {
            get { return new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back, tangent = new Vector4(1, 0, 0, -1) }; }
        }
    }
}

namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> m_Verts = new List<UIVertex>();
        readonly List<int> m_Indices = new List<int>();

        public int currentVertCount { get { return m_Verts.Count; } }

        public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            UIVertex v = UIVertex.simpleVert;
            v.position = position;
            v.color = color;
            v.uv0 = uv0;
            m_Verts.Add(v);
        }
        public void AddVert(UIVertex v) { m_Verts.Add(v); }
        public void AddTriangle(int a, int b, int c) { m_Indices.Add(a); m_Indices.Add(b); m_Indices.Add(c); }
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            foreach (UIVertex v in verts)
            {
                m_Indices.Add(m_Verts.Count);
                m_Verts.Add(v);
            }
        }

        // The triangles as a stream, three vertices each.
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in m_Indices) stream.Add(m_Verts[i]);
        }
    }
}
