/*
 * UI mesh effect that tints each vertex by its height, blending from bottomColor at the lowest
 * point to topColor at the highest. ModifyMesh reads the vertex stream, recolours it, and rebuilds
 * the mesh as triangles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;

	[SerializeField]
	private Color32 bottomColor = Color.black;

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!base.IsActive())
		{
			return;
		}
		List<UIVertex> list = new List<UIVertex>();
		vh.GetUIVertexStream(list);
		this.ApplyGradient(list, 0, list.Count);
		vh.Clear();
		vh.AddUIVertexTriangleStream(list);
	}

	private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
	{
		if (vertexList.Count == 0)
		{
			return;
		}
		// Both bounds are seeded from the first vertex, and the loop widens them to the full y
		// range.
		float bottomY = vertexList[0].position.y;
		float topY = vertexList[0].position.y;
		for (int i = start; i < end; i++)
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
		float height = topY - bottomY;
		for (int j = start; j < end; j++)
		{
			UIVertex value = vertexList[j];
			// With bottomY -10 and topY 30, a vertex at y 10 gets t = 20 / 40 = 0.5, halfway
			// between the two colours.
			value.color = Color32.Lerp(this.bottomColor, this.topColor, (value.position.y - bottomY) / height);
			vertexList[j] = value;
		}
	}
}
