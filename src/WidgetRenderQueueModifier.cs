/*
 * Draws the effect of its object in the render queue of a widget's panel, offsetPanelDepth places
 * after it, so the effect shows over that widget. Nothing is drawn here: it keeps its setting.
 */
using UnityEngine;

public class WidgetRenderQueueModifier : MonoBehaviour
{
	public UIWidget widget;
	public int offsetPanelDepth;

	public static WidgetRenderQueueModifier AddIfNull(GameObject go, UIWidget widget, int offsetPanelDepth)
	{
		WidgetRenderQueueModifier modifier = BJUtility.AddComponentIfNull<WidgetRenderQueueModifier>(go);
		modifier.widget = widget;
		modifier.offsetPanelDepth = offsetPanelDepth;
		return modifier;
	}
}
