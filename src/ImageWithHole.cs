/*
 * Draws a UI Image as a frame around a rectangular hole. OnPopulateMesh splits the pixel-adjusted
 * rect into a 3x3 grid whose inner lines are the hole's edges. It emits a quad for each cell
 * except the middle one, so a Width by Height gap centred on Center has no geometry. UVs follow
 * the sprite's outer and inner (border) rectangles, so the sprite's border stretches between the
 * rect edge and the hole. SetCenter and SetHeightWidth only store values that the next mesh build
 * reads.
 */
using UnityEngine.SocialPlatforms;
using System;

using SLua;

using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Sprites;

[CustomLuaClass]
[DisallowMultipleComponent]
public class ImageWithHole : Image
{

    /// <summary>
    /// Center is in the same local space as the rect from GetPixelAdjustedRect. Together with Width
    /// and Height it gives the hole's corners.
    /// </summary>
    public Vector2 Center = Vector2.zero;

    // 高
    public float Height = 200;

    //宽
    public float Width = 100;

    public void SetHeightWidth(float h, float w)
    {
        Height = h;
        Width = w;
    }


    public void SetCenter(float x, float y)
    {
        Center = new Vector2(x, y);
    }




    /// <summary>
    /// Shared by every instance and overwritten on each mesh build. Entries 0 and 3 hold the outer
    /// edges, and entries 1 and 2 hold the hole edges, in both position and UV.
    /// </summary>
    private static readonly Vector2[] s_VertScratch = new Vector2[4];
    private static readonly Vector2[] s_UVScratch = new Vector2[4];

    /// <summary>  
    /// Image.Type.Sliced  
    /// </summary>  
    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        Vector4 outer, inner, padding;
        if (sprite != null)
        {
            outer = DataUtility.GetOuterUV(sprite);
            inner = DataUtility.GetInnerUV(sprite);
            padding = DataUtility.GetPadding(sprite);
        }
        else
        {
            outer = Vector4.zero;
            inner = Vector4.zero;
            padding = Vector4.zero;
        }

        Rect rect = GetPixelAdjustedRect();
        // DataUtility gives padding in sprite pixels. Dividing by pixelsPerUnit converts it to the
        // rect's units.
        padding = padding / pixelsPerUnit;

        s_VertScratch[0] = new Vector2(padding.x, padding.y);
        s_VertScratch[3] = new Vector2(rect.width - padding.z, rect.height - padding.w);

        // The offset by rect.x and rect.y accounts for the pivot. A 400x300 rect with a centre
        // pivot and no padding gives corners (-200,-150) and (200,150).
        s_VertScratch[0].x += rect.x;
        s_VertScratch[0].y += rect.y;
        s_VertScratch[3].x += rect.x;
        s_VertScratch[3].y += rect.y;


        // With Center (0,0), Width 100 and Height 200, the hole runs from x -50 to 50 and from y
        // -100 to 100.
        s_VertScratch[1].x = Center.x - Width / 2;
        s_VertScratch[1].y = Center.y - Height / 2;


        s_VertScratch[2].x = Center.x + Width / 2;
        s_VertScratch[2].y = Center.y + Height / 2;


        // The outer UV pairs with the outer edges and the inner UV with the hole edges. Without a
        // sprite, every UV is zero.
        s_UVScratch[0] = new Vector2(outer.x, outer.y);
        s_UVScratch[1] = new Vector2(inner.x, inner.y);
        s_UVScratch[2] = new Vector2(inner.z, inner.w);
        s_UVScratch[3] = new Vector2(outer.z, outer.w);

        // The loops add eight quads. x picks the column, spanning edges x and x+1, and y picks the
        // row in the same way.
        toFill.Clear();
        for (int x = 0; x < 3; ++x)
        {
            int x2 = x + 1;

            for (int y = 0; y < 3; ++y)
            {
                // Cell (1,1) is the hole itself, so skipping it leaves that area without vertices.
                if (x == 1 && y == 1)
                    continue;

                int y2 = y + 1;

                AddQuad(toFill,
                    new Vector2(s_VertScratch[x].x, s_VertScratch[y].y),
                    new Vector2(s_VertScratch[x2].x, s_VertScratch[y2].y),
                    color,
                    new Vector2(s_UVScratch[x].x, s_UVScratch[y].y),
                    new Vector2(s_UVScratch[x2].x, s_UVScratch[y2].y));
            }
        }
    }


    /// <summary>
    /// Scales each axis's pair of borders by the ratio of the adjusted size to rectTransform.rect,
    /// then shrinks them to fit if they still overflow. Adjusted width 100 with borders 80 and 40:
    /// combined is 120, ratio 100/120, giving about 66.7 and 33.3.
    /// </summary>
    private Vector4 GetAdjustedBorders(Vector4 border, Rect adjustedRect)
    {
        Rect originalRect = rectTransform.rect;

        for (int axis = 0; axis <= 1; axis++)
        {
            // A zero original size skips the first scaling rather than dividing by zero.
            if (originalRect.size[axis] != 0)
            {
                float sizeScaleRatio = adjustedRect.size[axis] / originalRect.size[axis];
                border[axis] *= sizeScaleRatio;
                border[axis + 2] *= sizeScaleRatio;
            }

            // If the rect is smaller than the combined borders, then there's not room for the borders at their normal size.  
            // In order to avoid artefacts with overlapping borders, we scale the borders down to fit.  
            float combinedBorders = border[axis] + border[axis + 2];
            if (adjustedRect.size[axis] < combinedBorders && combinedBorders != 0)
            {
                float borderScaleRatio = adjustedRect.size[axis] / combinedBorders;
                border[axis] *= borderScaleRatio;
                border[axis + 2] *= borderScaleRatio;
            }
        }
        return border;
    }

    /// <summary>
    /// Vertices go bottom-left, top-left, top-right, bottom-right, joined as triangles (0,1,2) and
    /// (2,3,0). startIndex comes from currentVertCount so the indices point at this quad's own
    /// vertices after earlier quads.
    /// </summary>
    static void AddQuad(VertexHelper vertexHelper, Vector2 posMin, Vector2 posMax, Color32 color, Vector2 uvMin, Vector2 uvMax)
    {
        int startIndex = vertexHelper.currentVertCount;

        vertexHelper.AddVert(new Vector3(posMin.x, posMin.y, 0), color, new Vector2(uvMin.x, uvMin.y));
        vertexHelper.AddVert(new Vector3(posMin.x, posMax.y, 0), color, new Vector2(uvMin.x, uvMax.y));
        vertexHelper.AddVert(new Vector3(posMax.x, posMax.y, 0), color, new Vector2(uvMax.x, uvMax.y));
        vertexHelper.AddVert(new Vector3(posMax.x, posMin.y, 0), color, new Vector2(uvMax.x, uvMin.y));

        vertexHelper.AddTriangle(startIndex, startIndex + 1, startIndex + 2);
        vertexHelper.AddTriangle(startIndex + 2, startIndex + 3, startIndex);
    }
}
