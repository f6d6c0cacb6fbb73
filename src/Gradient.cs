/*
 * Colours each vertex of a UI graphic between bottomColor and topColor by how high it sits within
 * the graphic's vertical extent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 垂直グラデーションを付けるComponent
/// Shadowの後につけるとGradientの効果が出る
/// </summary>
[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseVertexEffect
{
    [SerializeField] private Color32 topColor = Color.white;
    [SerializeField] private Color32 bottomColor = Color.black;

    public override void ModifyVertices(List<UIVertex> vertexList)
    {
        if (!IsActive() || vertexList.Count == 0)
        {
            return;
        }

        int count = vertexList.Count;

        // Both bounds start at the first vertex, so the else-if scan still finds the true minimum
        // and maximum.
        float bottomY = vertexList[0].position.y;
        float topY = vertexList[0].position.y;

        for (int i = 1; i < count; i++)
        {
            float y = vertexList[i].position.y;
            if (y > topY)
            {
                topY = y;
            }
            else if (y < bottomY)
            {
                bottomY = y;
            }
        }

        float uiElementHeight = topY - bottomY;

        for (int i = 0; i < count; i++)
        {
            UIVertex uiVertex = vertexList[i];
            // The lerp parameter is the vertex's height fraction: with bottom 0 and top 40, a
            // vertex at 10 gets a quarter of the way to topColor.
            uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
            vertexList[i] = uiVertex;
        }
    }
}
