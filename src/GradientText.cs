/*
 * UI mesh effect that colours each vertex by its height, blending from botColor at the lowest
 * vertex to topColor at the highest across the whole graphic. ModifyMesh reads the triangle
 * stream, recolours it and rebuilds the mesh from it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[AddComponentMenu("UI/Effect/Gradient")]
public class GradientText : BaseMeshEffect
{
    [SerializeField]
    private Color32 topColor = Color.black;
    [SerializeField]
    private Color32 botColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {

        List<UIVertex> vertexList = new List<UIVertex>();
        // This is a triangle list, so shared corners repeat once per triangle.
        vh.GetUIVertexStream(vertexList);

        ApplyGradient(vertexList, 0, vertexList.Count);

        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);

    }

    private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
    {

        if (vertexList.Count == 0) return;


        // Both bounds are seeded from a real vertex, which is why an else-if is enough below.
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;
        float yPos = 0;

        for (int i = start; i < end; i++)
        {

            yPos = vertexList[i].position.y;

            if (yPos > topY)
                topY = yPos;
            else if (yPos < bottomY)
                bottomY = yPos;
        }

        float height = topY - bottomY;

        for (int i = start; i < end; i++)
        {

            UIVertex uiVertex = vertexList[i];
            // This replaces the vertex's own colour. With a bottom of 0 and a top of 20, a vertex
            // at y=5 gets t=0.25.
            uiVertex.color = Color32.Lerp(botColor, topColor, (uiVertex.position.y - bottomY) / height);
            vertexList[i] = uiVertex;
        }
    }
}
