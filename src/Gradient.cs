/*
 * A mesh effect that recolors a UI graphic's vertices along its vertical or horizontal extent.
 * ModifyMesh scans the vertex stream for the lowest and highest coordinate and maps each vertex to
 * a fraction of that span. It then subtracts Offset and blends from EndColor at the bottom or left
 * to StartColor at the top or right.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
    public enum Type
    {
        Vertical,
        Horizontal,
    };

    [SerializeField]
    public Type GradientType;


    [SerializeField]
    [Range(-1.5f, 1.5f)]
    public float Offset;

    [SerializeField]
    private Color32 StartColor = Color.white;
    [SerializeField]
    private Color32 EndColor = Color.black;

 
    public override void ModifyMesh(VertexHelper helper)
    {
        // Also guards the vertexList[0] reads below.
        if (!this.IsActive() || helper.currentVertCount == 0)
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        // The stream is only used to find bounds; colors are then written per vertex through
        // PopulateUIVertex and SetUIVertex.
        helper.GetUIVertexStream(vertexList);

        int count = vertexList.Count;
        switch (GradientType)
        {
            case Type.Vertical:
                float bottomY = vertexList[0].position.y;
                float topY = vertexList[0].position.y;
                float y = 0;
                // Index 0 seeds both bounds, so the scan starts from the end and stops at 1.
                for (int i = count - 1; i >= 1; --i)
                {
                    y = vertexList[i].position.y;
                    if (y > topY)
                        topY = y;
                    else if (y < bottomY)
                        bottomY = y;
                }

                float dt = 1f / (topY - bottomY);

                UIVertex vertex = new UIVertex();

                for (int i = 0; i < helper.currentVertCount; ++i)
                {
                    helper.PopulateUIVertex(ref vertex, i);
                    // Color32.Lerp clamps t to 0..1: with bottom -50 and top 50, a vertex at y 0
                    // gets t 0.5, or 0.25 with Offset 0.25, leaning toward EndColor.
                    vertex.color = Color32.Lerp(EndColor, StartColor, (vertex.position.y - bottomY) * dt - Offset);
                    helper.SetUIVertex(vertex, i);
                }

                break;
            case Type.Horizontal:
                float leftX = vertexList[0].position.x;
                float rightX = vertexList[0].position.x;

                float x = 0;
                for (int i = count - 1; i >= 1; --i)
                {
                    x = vertexList[i].position.x;
                    if (x > rightX)
                        rightX = x;
                    else if (x < leftX)
                        leftX = x;
                }

                float dtX = 1f / (rightX - leftX);

                UIVertex vertexX = new UIVertex();
                for (int i = 0; i < helper.currentVertCount; ++i)
                {
                    helper.PopulateUIVertex(ref vertexX, i);
                    vertexX.color = Color32.Lerp(EndColor, StartColor, (vertexX.position.x - leftX) * dtX - Offset);
                    helper.SetUIVertex(vertexX, i);
                   
                }

                break;

        }
    }
}
