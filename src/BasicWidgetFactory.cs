/*
 * Makes the game's common widgets.
 */
using UnityEngine;

public class BasicWidgetFactory
{
	static BasicWidgetFactory instance_;

	public static BasicWidgetFactory GetInstance()
	{
		if (instance_ == null)
			instance_ = new BasicWidgetFactory();
		return instance_;
	}

	public GameObject CreateWeakTip(string text, bool isWarning)
	{
		return WeakTipController.Create(text, isWarning);
	}

	/// <summary>The broken-screen panel of that effect over the battle.</summary>
	public GameObject CreateBattleBrokenScreenPanel(string effectName)
	{
		return AssetBundleLoad.Instance.CreateGameObject(effectName);
	}
}
