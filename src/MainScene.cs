/*
 * The game's main screen. The panels named with SetOpenPanelAfterLoadScene are opened once the
 * scene has loaded; a name the game has no panel for is logged and skipped.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainScene : HTScene
{
	public const string SCENE_NAME = "MainScene";
	List<string> openPanels_ = new List<string>();

	public void Init()
	{
		Init(SCENE_NAME);
	}

	public void SetOpenPanelAfterLoadScene(List<string> panels)
	{
		openPanels_ = panels;
	}

	public override void OnPostLoad(HTScene lastScene)
	{
		foreach (string panel in openPanels_)
		{
			if (!OpenPanel(panel))
				Debug.Log("MainScene: no panel named " + panel);
		}
	}

	bool OpenPanel(string panel)
	{
		switch (panel)
		{
			case "ArenaRankPanel":
				Base.ArenaRankController.Create();
				return true;
			case "RedPacketPanel":
				Base.RedPacketCtr.Create();
				return true;
			case "SummonEidolonLookPanel":
				Base.SummonEidolonLookPanelController.Create();
				return true;
			case "LineupPanel":
				Base.LineupPanelController.Create();
				return true;
			case string dispatch when dispatch.StartsWith("EidolonDispatchList:"):
				Base.EidolonListBaseController.Create(dispatch.Substring("EidolonDispatchList:".Length));
				return true;
			case DailyLimitBuyActCtr.GUI_PATH:
				DailyLimitBuyActCtr.Create(GetUIRoot());
				return true;
			case GuildRankActCtr.GUI_PATH:
				GuildRankActCtr.Create(GetUIRoot());
				return true;
			case TimeLimitBuyActCtr.GUI_PATH:
				TimeLimitBuyActCtr.Create(GetUIRoot());
				return true;
			case "MarriageRingPanel":
				AssetBundleLoad.Instance.CreateGameObject(panel);
				return true;
			case "PromotePanel":
				Base.PromoteController.Create();
				return true;
			default:
				return false;
		}
	}

	GameObject uiRoot_;

	/// <summary>The object that the scene's panels are put under (made when first asked for).</summary>
	public GameObject GetUIRoot()
	{
		if (uiRoot_ == null)
			uiRoot_ = new GameObject("UIRoot");
		return uiRoot_;
	}
}
