/*
 * Draws an outline as eight shadow copies around the graphic. Each Shadow.ApplyShadowZeroAlloc
 * call appends an untouched copy of [start, end) and turns that range into an offset shadow. The
 * originals therefore move to the tail, which the next call takes, and they finally draw above all
 * eight shadows.
 */
using UnityEngine;
using UnityEngine.UI;


public class Outline8 : Shadow
{
	protected Outline8()
	{}
	
	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
			return;

		var output = ListPool<UIVertex>.Get();
		vh.GetUIVertexStream(output);

		// Reserves room for the original plus eight copies: 12 stream vertices need 108.
		int verticesCount = output.Count * 9;
		if (output.Capacity < verticesCount)
			output.Capacity = verticesCount;

		var start = 0;
		var end = output.Count;
		ApplyShadowZeroAlloc(output, effectColor, start, output.Count, effectDistance.x, effectDistance.y);

		start = end;
		end = output.Count;
		ApplyShadowZeroAlloc(output, effectColor, start, output.Count, effectDistance.x, 0);

		start = end;
		end = output.Count;
		ApplyShadowZeroAlloc(output, effectColor, start, output.Count, effectDistance.x, -effectDistance.y);

		start = end;
		end = output.Count;
		ApplyShadowZeroAlloc(output, effectColor, start, output.Count, 0, -effectDistance.y);

		start = end;
		end = output.Count;
		ApplyShadowZeroAlloc(output, effectColor, start, output.Count, -effectDistance.x, effectDistance.y);

		start = end;
		end = output.Count;
		ApplyShadowZeroAlloc(output, effectColor, start, output.Count, 0, effectDistance.y);

		start = end;
		end = output.Count;
		ApplyShadowZeroAlloc(output, effectColor, start, output.Count, -effectDistance.x, -effectDistance.y);

		start = end;
		end = output.Count;
		ApplyShadowZeroAlloc(output, effectColor, start, output.Count, -effectDistance.x, 0);

		vh.Clear();
		vh.AddUIVertexTriangleStream(output);
		ListPool<UIVertex>.Release(output);
	}
}
