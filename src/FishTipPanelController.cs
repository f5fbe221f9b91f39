/*
 * The fishing scene's modal tip (the FishTipPanel prefab): a text and an OK button that closes the
 * tip, then calls back.
 */
using SystemDelegate;
using UnityEngine;

public class FishTipPanelController
{
	public const string PREFAB_NAME = "FishTipPanel";

	LSharpBehavior behavior_;
	VoidDelegate onClose_;

	public FishTipPanelController(LSharpBehavior behavior)
	{
		behavior_ = behavior;
		UIEventListener.Get(behavior_.GetCtrl("fish_tip_ok_btn")).onClick = OnOk;
	}

	public static FishTipPanelController Create(VoidDelegate onClose, string text)
	{
		GameObject go = AssetBundleLoad.Instance.CreateGameObject(PREFAB_NAME);
		FishTipPanelController ctrl = BaseBehavior.GetControllerObj<FishTipPanelController>(go);
		ctrl.onClose_ = onClose;
		ctrl.behavior_.GetLabel("fish_tip_label").text = text;
		return ctrl;
	}

	void OnOk(GameObject go)
	{
		behavior_.GetComponent<UIComponent>().End();
		if (onClose_ != null)
			onClose_();
	}
}
