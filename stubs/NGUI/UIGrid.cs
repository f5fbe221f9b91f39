// Stand-in for NGUI's UIGrid: places its active children in cells, row by row (maxPerLine cells a row;
// 0 = one row).
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public override void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
			i++;
		}
	}
}
