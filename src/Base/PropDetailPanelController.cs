/*
 * The detail panel of an eidolon: its icon and its name in the colour of its quality (the
 * prefab's close_btn ends the panel).
 */
using UnityEngine;

namespace Base
{
	public class PropDetailPanelController
	{
		private const string PANEL_NAME = "PropDetailPanel";
		private LSharpBehavior mBehavior;

		public PropDetailPanelController(LSharpBehavior behavior)
		{
			mBehavior = behavior;
		}

		public static PropDetailPanelController Create(EidolonConfig config)
		{
			GameObject obj = AssetBundleLoad.Instance.CreateGameObject(PANEL_NAME);
			PropDetailPanelController ctrl = obj.GetControllerObj<PropDetailPanelController>();
			ctrl.Init(config);
			return ctrl;
		}

		private void Init(EidolonConfig config)
		{
			KnapsackManager.GetInstance().CreateIconBgView(config.GetId(), mBehavior.GetCtrl("prop_icon"), true, false);
			UILabel name = mBehavior.GetLabel("prop_name_label");
			name.text = LanguageManager.GetInstance().GetText(config.GetNickName());
			name.color = GlobalConfig.GetInstance().GetEidolonQualityColor(config.GetQuality());
		}
	}
}
