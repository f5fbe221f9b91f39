// Stand-in for NGUI's UIGrid: places its active children in cells, row by row (maxPerLine cells a row;
// 0 = one row); sorted lays them out in their name order, which the stand-in also gives the children
// (so the tree, and the player's dump, reads as the grid shows).
using System;
using System.Linq;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool sorted;

	public override void Reposition()
	{
		if (sorted)
		{
			var byName = transform.m_Children.OrderBy(t => t.name, StringComparer.Ordinal).ToList();
			transform.m_Children.Clear();
			transform.m_Children.AddRange(byName);
		}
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
