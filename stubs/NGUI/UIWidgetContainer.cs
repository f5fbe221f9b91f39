// Stand-in for NGUI's UIWidgetContainer, the base of UIGrid and UITable: repositionNow asks for Reposition
// at the next Update.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public abstract void Reposition();
}
