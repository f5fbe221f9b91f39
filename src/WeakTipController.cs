/*
 * A short tip over the screen (the WeakTipPanel prefab) that goes away by itself after a while.
 */
using UnityEngine;

public static class WeakTipController
{
	public const string PREFAB_NAME = "WeakTipPanel";
	public const float SHOW_TIME = 2f;

	public static GameObject Create(string text)
	{
		return Create(text, Color.white);
	}

	/// <summary>A warning tip is shown in red.</summary>
	public static GameObject Create(string text, bool isWarning)
	{
		return Create(text, isWarning ? Color.red : Color.white);
	}

	public static GameObject Create(string text, Color color)
	{
		GameObject go = AssetBundleLoad.Instance.CreateGameObject(PREFAB_NAME);
		UILabel label = go.GetComponentInChildren<UILabel>();
		label.text = text;
		label.color = color;
		Object.Destroy(go, SHOW_TIME);
		return go;
	}
}
