// Stand-in for NGUI's UITable: stacks its active children downwards, each as tall as its widget.
using UnityEngine;

public class UITable : UIWidgetContainer
{
	public override void Reposition()
	{
		float y = 0f;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
				continue;
			child.localPosition = new Vector3(0f, y, 0f);
			UIWidget widget = child.GetComponent<UIWidget>();
			y -= widget != null ? widget.height : 0f;
		}
	}
}
