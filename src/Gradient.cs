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

	/// <summary>
	/// Recolours each vertex by its height between the lowest and highest vertex, then rebuilds the
	/// mesh as a triangle stream.
	/// </summary>
	public override void ModifyMesh(VertexHelper vh)
	{
		if (!base.IsActive())
		{
			return;
		}
		List<UIVertex> list = new List<UIVertex>();
		vh.GetUIVertexStream(list);
		int count = list.Count;
		this.ApplyGradient(list, 0, count);
		vh.Clear();
		vh.AddUIVertexTriangleStream(list);
	}

	private void ApplyGradient(List<UIVertex> vertexList, int start, int end)
	{
		if (vertexList.Count == 0)
		{
			return;
		}
		float y = vertexList[0].position.y;
		float num = vertexList[0].position.y;
		for (int i = start; i < end; i++)
		{
			float y2 = vertexList[i].position.y;
			if (y2 > num)
			{
				num = y2;
			}
			else if (y2 < y)
			{
				y = y2;
			}
		}
		float num2 = num - y;
		for (int j = start; j < end; j++)
		{
			UIVertex value = vertexList[j];
			// With heights from 0 to 100, a vertex at 25 lands 25% of the way from bottomColor to
			// topColor.
			value.color = Color32.Lerp(this.bottomColor, this.topColor, (value.position.y - y) / num2);
			vertexList[j] = value;
		}
	}
}
