/*
 * Runs the couple gift panel, its log, the gift-opening effect, the ring point panel and the
 * property lists through their UI, several after a full game start whose login reply seeds the
 * bag, VIP score and marriage state. The helpers read the newest weak tip, type digits into the
 * amount field by key presses, and flatten a property grid into name=value pairs. The login is the
 * first entry in GameServer.requests, and each Reply decides the outcome handled on the frame
 * after a request.
 */
using System.Collections.Generic;
using System.Linq;
using Base;
using UnityEngine;
using Xunit;

public class MarriageTests : EngineTest
{
	static string LastTip()
	{
		// Several tip panels can be open at once, so the last root with that name is the newest.
		return FrameLoop.Roots.Last(r => r.name == "WeakTipPanel").GetComponentInChildren<UILabel>().text;
	}

	static void Type(string digits)
	{
		// Clearing first makes each call replace the amount instead of appending digits.
		FindActive("cdKey_code_input").GetComponent<UIInput>().value = "";
		Click("cdKey_code_input");
		foreach (char c in digits)
		{
			// Each digit maps to its number key, counted from Alpha0, with one frame per press.
			Input.PressKey(KeyCode.Alpha0 + (c - '0'));
			FrameLoop.Frame();
		}
	}

	static string Rows(string grid)
	{
		// Only active rows count, since rows left from a longer list stay as hidden children.
		return string.Join(",", FindActive(grid).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf)
			.Select(t => t.Find("PropName").GetComponent<UILabel>().text + "=" + t.Find("PropValue").GetComponent<UILabel>().text));
	}

	[Fact]
	public void GiftPanelFromTheStartChecksTheTypedAmountThenSendsIt()
	{
		// A weekly limit of 1000 less 300 already given leaves 700; the launch args open the main
		// scene and then the gift panel.
		StartGame("{\"items\":[{\"type\":1002,\"num\":100}],\"vip\":{\"score\":250},"
			+ "\"marriage\":{\"isMarried\":true,\"weeklyPayMoney\":1000,\"weeklyMoneyGiftCount\":300}}", "MainScene", "RedPacketPanel");
		Assert.Equal("Left to give this week: 700", Text("info_detail_lab"));
		Click("info_confirm_btn");
		Assert.Equal("input_red_packet_num_tip", LastTip());
		Type("0");
		Click("info_confirm_btn");
		Assert.Equal("input_red_packet_num_tip", LastTip());
		// 260 is refused as over the maximum even though 700 remain.
		Type("260");
		Click("info_confirm_btn");
		Assert.Equal("input_red_packet_num_max_tip", LastTip());
		Type("200");
		Assert.Equal("200", Text("cdkey_label"));
		// 200 passes the amount checks, but with 100 in the bag no request is sent, so only the
		// login is listed.
		Click("info_confirm_btn");
		Assert.Equal("knapsack_item_1002_not_enough_tip", LastTip());
		Assert.Single(GameServer.requests);
		KnapsackManager.GetInstance().SetItemNum(1002, 300);
		Reply(28118, "{\"sc\":0,\"items\":[{\"type\":1002,\"num\":100}]}");
		// With 300 in the bag the request carries money 200. Success raises the given count to
		// 500, shows 500 left and sets the bag to the reply's 100.
		Click("info_confirm_btn");
		FrameLoop.Frame();
		Assert.Equal("28118 {\"money\":200}", GameServer.requests.Last());
		Assert.Equal(500, MarriageManager.GetInstance().weeklyMoneyGiftCount);
		Assert.Equal("Left to give this week: 500", Text("info_detail_lab"));
		Assert.Equal(100, KnapsackManager.GetInstance().GetDiamond());
		Assert.Equal("red_packet_send_success", LastTip());
		// A non-zero code leaves the weekly count unchanged.
		Reply(28118, "{\"sc\":5}");
		Type("50");
		Click("info_confirm_btn");
		FrameLoop.Frame();
		Assert.Equal("red_packet_send_fail", LastTip());
		Assert.Equal(500, MarriageManager.GetInstance().weeklyMoneyGiftCount);
		MarriageManager.GetInstance().isMarried = false;
		// For an unmarried player Create returns null and shows a tip instead.
		Assert.Null(RedPacketCtr.Create());
		Assert.Equal("no_marriaged_tip", LastTip());
	}

	[Fact]
	public void GiftLogDropsDuplicatesShowsReceivedOnesAndGoesOnFromTheLastTime()
	{
		MarriageManager.GetInstance().isMarried = true;
		Assert.NotNull(RedPacketCtr.Create());
		// Sixty entries with times 100 to 159, entry 1 marked as sent, and entry 0 added twice, 61
		// in the reply.
		List<string> logs = Enumerable.Range(0, 60).Select(i => "{\"id\":" + i + ",\"name\":\"n" + i
			+ "\",\"money\":5,\"time\":" + (100 + i) + ",\"isSend\":" + (i == 1 ? "true" : "false") + "}").ToList();
		logs.Insert(1, logs[0]);
		Reply(28120, "{\"sc\":0,\"logs\":[" + string.Join(",", logs) + "]}");
		Click("shoe_log_lab");
		FrameLoop.Frame();
		// The first request asks for 50 starting from time 0.
		Assert.Equal("28120 {\"count\":50,\"lastLogTime\":0,\"targetGpId\":\"\"}", GameServer.requests[0]);
		Transform rows = FindActive("record_parent").transform;
		Assert.Equal(48, rows.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		Assert.Equal("n0 gave you 5 diamonds", rows.GetChild(1).GetComponent<UILabel>().text);
		Reply(28120, "{\"sc\":0}");
		Click("shoe_log_lab");
		FrameLoop.Frame();
		// The next request sends lastLogTime 148 instead of 0, and the empty reply opens no second
		// log panel.
		Assert.Equal("28120 {\"count\":50,\"lastLogTime\":148,\"targetGpId\":\"\"}", GameServer.requests[1]);
		Assert.Single(FrameLoop.Roots, r => r.name == "RedPacketLogsPanel");
		Click("exit_btn");
		Assert.Null(FindActive("RedPacketLogsPanel"));
	}

	[Fact]
	public void GiftEffectOpensOnATapAfterItsGuardThenCreditsAndHides()
	{
		RedPacketEffetCtr effect = AssetBundleLoad.Instance.CreateGameObject("RedPacketEffect").GetControllerObj<RedPacketEffetCtr>();
		Assert.Null(FindActive("EffectObj"));
		// The effect stays hidden until Init, and its collider stays off for a short guard before
		// a tap can open it.
		effect.Init(JsonValue.Parse("{\"items\":[{\"type\":1002,\"num\":90}]}"));
		BoxCollider collider = FindActive("xhb_effect").GetComponent<BoxCollider>();
		Assert.False(collider.enabled);
		FrameLoop.Run(0.2f);
		Assert.True(collider.enabled);
		Click("xhb_effect");
		Assert.NotNull(FindActive("xhb_effect_2"));
		// Opening shows the second stage but credits nothing; the 90 arrive about a second later,
		// when the effect hides.
		Assert.Equal(0, KnapsackManager.GetInstance().GetDiamond());
		FrameLoop.Run(1.1f);
		Assert.Equal(90, KnapsackManager.GetInstance().GetDiamond());
		Assert.Null(FindActive("EffectObj"));
	}

	static void AddPoint(int row)
	{
		// FindActive would return the first button of that name, so the row's button is found by
		// index and sent OnClick.
		FindActive("RingPointGrid").transform.GetChild(row).Find("AddPointBtn").gameObject.SendMessage("OnClick");
		FrameLoop.Frame();
	}

	[Fact]
	public void RingPanelFromTheStartHasARowATypeThatSpendsPointsUpToTheMaxAndHandlesRefusals()
	{
		// Point 1 at level 1 and point 2 unset show Lv.1 and Lv.0, with one point left.
		StartGame("{\"marriage\":{\"isMarried\":true,\"remainPoint\":1,\"points\":{\"1\":1}}}", "MainScene", "MarriageRingPanel");
		Assert.Equal("Lv.1,Lv.0", string.Join(",", FindActive("RingPointGrid").GetComponentsInChildren<UILabel>()
			.Where(l => l.name == "RingPointLevel").Select(l => l.text)));
		Assert.Equal("Points left: 1", Text("RemainPointLab"));
		Assert.Equal("1", FindActive("RingPointIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal("Raises battle_prop_attack and battle_prop_hp", Text("RingPointDes"));
		Reply(28114, "{\"sc\":0}");
		// Success raises the first row to Lv.2, takes the remaining points to 0 and greys the
		// button.
		AddPoint(0);
		FrameLoop.Frame();
		Assert.Equal("28114 {\"id\":1}", GameServer.requests[1]);
		Assert.Equal("Lv.2", Text("RingPointLevel"));
		Assert.Equal("Points left: 0", Text("RemainPointLab"));
		Assert.Equal("common_jiahuise", FindActive("AddPointBtn").GetComponent<UISprite>().spriteName);
		// Row 0 is at its max and row 1 lacks points, so both are refused with tips and no
		// request, leaving two in the list.
		AddPoint(0);
		Assert.Equal("RingPropLevelMax", LastTip());
		AddPoint(1);
		Assert.Equal("RingPropPointNotEnough", LastTip());
		Assert.Equal(2, GameServer.requests.Count);
		// Setting points by hand lets the request reach the server: 9606 shows the ring max tip,
		// while 9604 ends the marriage and closes the panel.
		MarriageManager.GetInstance().mRemainPoint = 1;
		Reply(28114, "{\"sc\":9606}");
		AddPoint(1);
		FrameLoop.Frame();
		Assert.Equal("MarriageRingPropLevelMax", LastTip());
		Reply(28114, "{\"sc\":9604}");
		AddPoint(1);
		FrameLoop.Frame();
		Assert.Equal("NotHasCouple", LastTip());
		Assert.False(MarriageManager.GetInstance().isMarried);
		Assert.Null(FindActive("MarriageRingPanel"));
	}

	[Fact]
	public void PropListsShowTheRingAndPointTotalsReuseRowsAndClose()
	{
		// Ring level 2 with points 2 and 1 gives ring totals of 200 attack, 2000 hp and 5% hurt
		// rate, and point totals of 40, 500 and 2%.
		MarriageManager.GetInstance().Init(JsonValue.Parse("{\"ringLevel\":2,\"points\":{\"1\":2,\"2\":1}}"));
		AssetBundleLoad.Instance.CreateGameObject("MarriageRingPanel");
		Assert.Null(FindActive("ShowPropPanel"));
		Click("ShowPropBtn");
		Assert.Equal("battle_prop_attack=200,battle_prop_hp=2000,battle_prop_hurtRate=5%", Rows("NowPropGrid"));
		Assert.Equal("battle_prop_attack=40,battle_prop_hp=500,battle_prop_hurtRate=2%", Rows("NowRingPropPointGrid"));
		// At ring level 1 two properties show, yet the grid keeps three children, the third hidden
		// for reuse.
		MarriageManager.GetInstance().mRingLevel = 1;
		Click("ShowPropBtn");
		Assert.Equal("battle_prop_attack=100,battle_prop_hp=1000", Rows("NowPropGrid"));
		Assert.Equal(3, FindActive("NowPropGrid").transform.childCount);
		Click("ClosePropZone");
		// The panel is gone only after a short run; reopening restores full scale.
		FrameLoop.Run(0.2f);
		Assert.Null(FindActive("ShowPropPanel"));
		Click("ShowPropBtn");
		Assert.Equal(Vector3.one, FindActive("ShowPropPanel").transform.localScale);

		GameObject parent = new GameObject("next");
		// hurtRate 0.02 shows as 2%, the empty next value hides its label, and SetName renames the
		// row 11.
		ShowPropItemNext next = ShowPropItemNext.Create(Resources.Load<GameObject>("PropItemNext"), parent, "hurtRate", "0.02", "");
		Assert.Equal("2%", Text("PropNowValue"));
		Assert.Null(FindActive("PropNextValue"));
		next.SetName();
		Assert.Equal("11", parent.transform.GetChild(0).name);
	}
}
