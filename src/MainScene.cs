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
			case "TurningDisc":
				FetchWheel();
				return true;
			case string sell when sell.StartsWith("WarehouseItemSellPanel:") && int.TryParse(sell.Substring("WarehouseItemSellPanel:".Length), out int item)
				&& KnapsackManager.GetInstance().GetItemNum(item) > 0:
				Base.WarehouseItemSellController.Create(item);
				return true;
			case string board when board.StartsWith("RankBoard:") && System.Enum.TryParse(board.Substring("RankBoard:".Length), out Base.RankId rankId):
				Send((short)NetType.CG_REQ_RANK_LIST, "{\"rankId\":" + (int)rankId + "}", json =>
					BaseBehavior.GetControllerObj<Base.RankController>(AssetBundleLoad.Instance.CreateGameObject("RankBoard")).Init(json, rankId));
				return true;
			case "ArenaPanel":
				Base.ArenaController.Create();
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

	/// <summary>Sends command id with that JSON body; the reply goes to ok.</summary>
	static void Send(int id, string body, SystemDelegate.NetDelegate ok)
	{
		SocketNetCommand cmd = new SocketNetCommand(id, ok);
		cmd.SetField(JsonValue.Parse(body));
		SocketManager.GetInstance().Send(cmd);
	}

	Base.TurningDiscTypeController wheel_;

	/// <summary>Fetches the prize wheel's event: the first reply puts the wheel up, a later one (the wheel's
	/// refresh after a spin) shows the free spins left.</summary>
	void FetchWheel()
	{
		Send(23012, "{\"holidayType\":1,\"eventId\":3}", json =>
		{
			JsonValue jo = json.Get("eventJo");
			if (wheel_ == null)
				wheel_ = Base.TurningDiscTypeController.Create(jo.Get("targets").GetLength(), GetUIRoot(), FetchWheel, json);
			else
				wheel_.RefreshIsFree(jo.Get("fetchFreeCount").GetInt() - jo.Get("hasFetchFreeNum").GetInt());
		});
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
