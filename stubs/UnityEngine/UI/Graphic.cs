// Stand-in for Unity's UI graphics (UnityEngine.UI): Graphic and its mesh, rebuilt through every
// IMeshModifier on the object, so that mesh effects can be read back; Image, RawImage, Text, Shadow, Outline.
// Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Sprite : Object
    {
        public Texture texture;
        public Rect rect;
        public Vector4 border;
        /// <summary>
        /// The pivot argument is ignored here, while Unity's Sprite.Create sets the sprite's pivot
        /// from it.
        /// </summary>
        public static Sprite Create(Texture texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public class Material : Object { public Shader shader; }
}

namespace UnityEngine.UI
{
    public interface IMeshModifier
    {
        void ModifyMesh(VertexHelper vh);
    }

    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;
        VertexHelper m_Mesh;

        public virtual Color color { get { return m_Color; } set { m_Color = value; SetVerticesDirty(); } }
        public bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>The mesh as last rebuilt: the graphic's own quads, then every mesh modifier's changes.</summary>
        public VertexHelper mesh { get { if (m_Mesh == null) Rebuild(); return m_Mesh; } }

        /// <summary>
        /// Unity queues the graphic for a canvas rebuild, but this stub only drops the cached mesh,
        /// so the next read of mesh rebuilds it.
        /// </summary>
        public virtual void SetVerticesDirty() { m_Mesh = null; }
        /// <summary>
        /// Returns the rect unchanged, while Unity pixel-adjusts it when the canvas is pixel
        /// perfect.
        /// </summary>
        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }

        public void Rebuild()
        {
            VertexHelper vh = new VertexHelper();
            OnPopulateMesh(vh);
            foreach (IMeshModifier m in GetComponents<IMeshModifier>())
            {
                Behaviour b = m as Behaviour;
                if (b == null || b.enabled) m.ModifyMesh(vh);
            }
            m_Mesh = vh;
        }

        // One quad over the rect.
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            AddQuad(vh, new Vector2(r.xMin, r.yMin), new Vector2(r.xMax, r.yMax), color, Vector2.zero, Vector2.one);
        }

        protected static void AddQuad(VertexHelper vh, Vector2 min, Vector2 max, Color32 c, Vector2 uvMin, Vector2 uvMax)
        {
            int start = vh.currentVertCount;
            vh.AddVert(new Vector3(min.x, min.y), c, new Vector2(uvMin.x, uvMin.y));
            vh.AddVert(new Vector3(min.x, max.y), c, new Vector2(uvMin.x, uvMax.y));
            vh.AddVert(new Vector3(max.x, max.y), c, new Vector2(uvMax.x, uvMax.y));
            vh.AddVert(new Vector3(max.x, min.y), c, new Vector2(uvMax.x, uvMin.y));
            vh.AddTriangle(start, start + 1, start + 2);
            vh.AddTriangle(start + 2, start + 3, start);
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        // The sprite's pixels per unit over the canvas's reference pixels per unit: both are 100 here.
        public float pixelsPerUnit { get { return 1; } }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; SetVerticesDirty(); } }

        // One quad per visible character, laid out left to right from the rect's left edge.
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            Rect r = rectTransform.rect;
            float x = r.xMin;
            foreach (char ch in m_Text)
            {
                // With no font, each character advances by half the font size and still gets a
                // quad, while Unity's Text builds no mesh without a font.
                float w = font != null ? font.Advance(ch, fontSize, fontStyle) : fontSize * 0.5f;
                if (!char.IsWhiteSpace(ch))
                    AddQuad(vh, new Vector2(x, r.center.y - fontSize / 2f), new Vector2(x + w, r.center.y + fontSize / 2f), color, Vector2.zero, Vector2.one);
                x += w;
            }
        }
    }

    public abstract class BaseMeshEffect : MonoBehaviour, IMeshModifier
    {
        Graphic m_Graphic;
        protected Graphic graphic { get { if (m_Graphic == null) m_Graphic = GetComponent<Graphic>(); return m_Graphic; } }
        public abstract void ModifyMesh(VertexHelper vh);
        public virtual bool IsActive() { return isActiveAndEnabled; }
        protected virtual void OnEnable() { if (graphic != null) graphic.SetVerticesDirty(); }
        protected virtual void OnDisable() { if (graphic != null) graphic.SetVerticesDirty(); }
    }

    // A copy of the mesh behind the original, offset by effectDistance, in effectColor.
    public class Shadow : BaseMeshEffect
    {
        [SerializeField] Color m_EffectColor = new Color(0, 0, 0, 0.5f);
        [SerializeField] Vector2 m_EffectDistance = new Vector2(1, -1);
        [SerializeField] bool m_UseGraphicAlpha = true;
        public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; if (graphic != null) graphic.SetVerticesDirty(); } }
        public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; if (graphic != null) graphic.SetVerticesDirty(); } }

        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            List<UIVertex> verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            ApplyShadow(verts, effectColor, 0, verts.Count, effectDistance.x, effectDistance.y);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }

        protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y) { ApplyShadow(verts, color, start, end, x, y); }

        // Puts a shadowed copy of verts[start..end) before them; the list grows by (end - start).
        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            for (int i = start; i < end; i++)
            {
                UIVertex v = verts[i];
                verts.Add(v);
                Vector3 p = v.position;
                p.x += x;
                p.y += y;
                v.position = p;
                Color32 c = color;
                if (m_UseGraphicAlpha) c.a = (byte)(c.a * verts[i].color.a / 255);
                v.color = c;
                verts[i] = v;
            }
        }
    }

    public class Outline : Shadow
    {
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!IsActive()) return;
            List<UIVertex> verts = new List<UIVertex>();
            vh.GetUIVertexStream(verts);
            int n = verts.Count;
            float[,] offsets = { { 1, 1 }, { 1, -1 }, { -1, 1 }, { -1, -1 } };
            for (int k = 0; k < 4; k++)
                ApplyShadow(verts, effectColor, k * n, (k + 1) * n, effectDistance.x * offsets[k, 0], effectDistance.y * offsets[k, 1]);
            vh.Clear();
            vh.AddUIVertexTriangleStream(verts);
        }
    }
}
