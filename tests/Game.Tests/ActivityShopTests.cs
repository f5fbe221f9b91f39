/*
 * These tests drive three activity panels (the daily limited shop, the time-limited shop and the
 * guild rank) through the game's own start-up. Open feeds the login and event-data replies,
 * launches MainScene with the panel named, then runs 12 frames so the panel has requested and
 * drawn its data. Rows, L and Show read each visible row back into one string, so a single
 * assertion checks a whole row. Buy queues a purchase reply, clicks a row's buy button and returns
 * the newest tip text. GameServer.requests holds each request as its id and JSON body.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ActivityShopTests : EngineTest
{
	/// <summary>
	/// A fixed server time in seconds, so every endTime offset gives an exact timer. For example,
	/// Now + 90061 is 1 day plus 3661 s, which the timer shows as 1 day 01:01:01.
	/// </summary>
	const long Now = 1700000000;

	/// <summary>Logs in (VIP 2, that many diamonds, the server 8 hours east of UTC) and opens the panel
	/// from MainScene as the start does, with this event data from the server.</summary>
	static void Open(string panel, string eventJo, int diamonds = 120)
	{
		Reply(10001, "{\"serverTime\":" + Now + ",\"player\":{\"vipLevel\":2},\"items\":[{\"type\":1002,\"num\":" + diamonds
			+ "}],\"activity\":{\"netTimeZone\":8}}");
		Reply(23012, "{\"eventJo\":" + eventJo + "}");
		GameManager.launchArgs = new[] { "MainScene", panel };
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frames(12);
	}

	/// <summary>A good (of item 1003, 5 of it) as both shops list it.</summary>
	static string Good(int id, int discount, int price, int remain, int hasBuy = 0, int vip = 0)
	{
		return "{\"id\":" + id + ",\"discount\":" + discount + ",\"price\":" + price + ",\"remainCount\":" + remain + ",\"hasBuy\":" + hasBuy
			+ ",\"vipLevel\":" + vip + ",\"rewardInfo\":[{\"type\":1003,\"num\":5}],\"type\":1003,\"num\":5}";
	}

	static Transform[] Rows(string list = "item_grid")
	{
		// Only rows whose own object is active count, so rows hidden for lack of data are left
		// out.
		return FindActive(list).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).ToArray();
	}

	static string L(Transform t, string path)
	{
		return t.Find(path).GetComponent<UILabel>().text;
	}

	/// <summary>A shop row: its price, stock, VIP tip and its button (or the label of the disabled one).</summary>
	static string Show(Transform row)
	{
		return L(row, "discount_price_label") + " " + L(row, "remain_label") + (row.Find("vip_tip").gameObject.activeSelf ? " " + L(row, "vip_tip/vip_tip_label") : "")
			+ " " + (row.Find("buy_btn").gameObject.activeSelf ? "buy" : L(row, "bought_btn/bought_btn_label"));
	}

	static string Buy(int row, string reply)
	{
		Reply(23013, reply);
		Rows()[row].Find("buy_btn").gameObject.SendMessage("OnClick");
		FrameLoop.Frame();
		// The `&& r` check skips tip panels that are already destroyed, and Last picks the one
		// this click opened.
		return FrameLoop.Roots.Last(r => r.name == "WeakTipPanel" && r).GetComponentInChildren<UILabel>().text;
	}

	[Fact]
	public void DailyShopListsTheGoodsAndCountsDown_ARepeatedReplyReplacesTheRows()
	{
		// The prices are discount percent of price. Good 7 is 300 × 50 / 100 = 150. Good 8 is 99 ×
		// 85 / 100 = 84.15, shown as 84. Good 8 has none left and hasBuy 1, so it shows the
		// disabled button's label instead of buy.
		Open("DailyLimitBuyObj", "{\"endTime\":" + (Now + 90061) + ",\"targets\":[" + Good(7, 50, 300, 2, vip: 3) + "," + Good(8, 85, 99, 0, 1) + "]}");
		// Index 1 is the request after the login. The daily shop asks for event 19.
		Assert.Equal("23012 {\"holidayType\":1,\"eventId\":19}", GameServer.requests[1]);
		Assert.Equal("1activity_title_time_day 01:01:01", Text("timer_label"));
		Assert.Equal(new[] { "150 Left: 2 VIP 3 and up buy", "84 Left: 0 store_item_buyed_label" }, Rows().Select(Show));
		Assert.Equal(GlobalConfig.GetInstance().GetQualityColor(2), Rows()[0].Find("item/knapsack_item_name_label").GetComponent<UILabel>().color);
		// One second of game time takes the countdown down by one second.
		FrameLoop.Run(1f);
		Assert.Equal("1activity_title_time_day 01:01:00", Text("timer_label"));

		Reply(23012, "{\"eventJo\":{\"endTime\":" + Now + ",\"targets\":[" + Good(9, 100, 10, 1) + "]}}");
		// RequestData is private, so it is called by reflection to make the panel ask again. The
		// second reply must replace the two rows, not add to them.
		typeof(DailyLimitBuyActCtr).GetMethod("RequestData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(FindActive("DailyLimitBuyObj").GetComponent<DailyLimitBuyActCtr>(), null);
		FrameLoop.Frames(4);
		Assert.Equal(new[] { "10 Left: 1 buy" }, Rows().Select(Show));
	}

	[Fact]
	public void BuyChecksCurrencyAndVipThenBuys_TheReplyDisablesTheRowOrTellsItsFailure()
	{
		Open("DailyLimitBuyObj", "{\"endTime\":" + Now + ",\"targets\":[" + Good(1, 50, 300, 2) + "," + Good(2, 100, 100, 2, vip: 3) + ","
			+ Good(3, 80, 100, 3) + "," + Good(4, 80, 100, 3) + "]}");
		// The first row costs 150 but the player holds 120 of item 1002, so the check fails before
		// anything is sent. The second row needs VIP 3 while the player is VIP 2.
		Assert.Equal("knapsack_item_1002_not_enough_tip", Buy(0, "{\"sc\":0}"));
		Assert.Equal("vip_tip_lab", Buy(1, "{\"sc\":0}"));
		// Two requests, the login and the event data, show that neither refused purchase reached
		// the server.
		Assert.Equal(2, GameServer.requests.Count);
		// After the failed reply (sc 2806), the stock stays at 3 and the row shows the disabled
		// button with a different label.
		Assert.Equal("network_error_2806", Buy(2, "{\"sc\":2806}"));
		Assert.Equal("80 Left: 3 growth_fund_btn_lab", Show(Rows()[2]));
		Assert.Equal("vip_tip_lab", Buy(3, "{\"sc\":1601}"));
		Assert.Equal("guild_tip_buy_fail", Buy(3, "{\"sc\":9}"));
		// A successful reply sets item 1002 to 40, which here also equals 120 − 80, and the tip
		// names the reward.
		Assert.Equal("item_1003_name +5", Buy(3, "{\"sc\":0,\"items\":[{\"type\":1002,\"num\":40},{\"type\":1003,\"num\":5}]}"));
		Assert.Equal("23013 {\"holidayType\":1,\"eventId\":19,\"targetIndex\":4}", GameServer.requests.Last());
		Assert.Equal("80 Left: 2 store_item_buyed_label", Show(Rows()[3]));
		Assert.Equal(40, KnapsackManager.GetInstance().GetItemNum(1002));
	}

	[Fact]
	public void TimeLimitedDaysOpenAtTheServersMidnight_TheTabsSwitchTheGoodsAndALockedDayCannotBuy()
	{
		// Now is 22:13:20 UTC, which is 06:13:20 at a server 8 hours east. The event began 36000 s
		// earlier, at 20:13:20 server time the day before. One server midnight has passed, so days
		// 1 and 2 are open and day 3 is locked.
		Open("TimeLimitBuyObj", "{\"beginTime\":" + (Now - 36000) + ",\"endTime\":" + (Now + 3600) + ",\"targets\":[{\"day\":1,\"goods\":["
			+ Good(1, 80, 100, 3) + "," + Good(2, 50, 60, 1) + "]},{\"day\":2,\"goods\":[" + Good(3, 50, 100, 2) + "]},{\"day\":3,\"goods\":[" + Good(4, 100, 40, 5) + "]}]}");
		Assert.Equal("23012 {\"holidayType\":1,\"eventId\":21}", GameServer.requests[1]);
		Assert.Equal(new[] { "1 Day 1", "2 Day 2", "3 Day 3 locked" }, Rows("tab_table").Select(t => t.name + " " + L(t, "tab_label")
			+ (t.Find("tabLock").gameObject.activeSelf ? " locked" : "")));
		Assert.True(FindActive("1").GetComponent<UIToggle>().value);
		// 100 × 80 / 100 = 80 and 60 × 50 / 100 = 30.
		Assert.Equal(new[] { "80 Left: 3 buy", "30 Left: 1 buy" }, Rows().Select(Show));
		Click("3");
		Assert.Equal(new[] { "40 Left: 5 buy" }, Rows().Select(Show));
		// Day 3 is still locked, so buying there gives the day tip.
		Assert.Equal("buy_day_tip", Buy(0, "{\"sc\":0}"));
		Click("2");
		Assert.Equal(new[] { "50 Left: 2 buy" }, Rows().Select(Show));
		Buy(0, "{\"sc\":0}");
		// In this request, targetIndex carries the day (2) and id carries the good (3), unlike the
		// daily shop's request.
		Assert.Equal("23013 {\"holidayType\":1,\"targetIndex\":2,\"id\":3,\"eventId\":21}", GameServer.requests.Last());
		Assert.Equal("50 Left: 1 store_item_buyed_label", Show(Rows()[0]));
	}

	[Fact]
	public void GuildRankListsTheGuildsWithTheirRewards_AnEndedEventShowsZero()
	{
		// The event ended 5 s before Now, so the timer reads zero. Each reward icon shows its item
		// type as sprite and its count as text.
		Open("GuildRankActObj", "{\"endTime\":" + (Now - 5) + ",\"rank\":4,\"targets\":[{\"rank\":1,\"societyName\":\"Ember\",\"rewardInfo\":["
			+ "{\"type\":1002,\"num\":500},{\"type\":1004,\"num\":2}]},{\"rank\":2,\"societyName\":\"Tide\",\"rewardInfo\":[{\"type\":1003,\"num\":10}]}]}");
		Assert.Equal("23012 {\"holidayType\":1,\"eventId\":17}", GameServer.requests[1]);
		Assert.Equal("4", Text("my_rank_label"));
		Assert.Equal("00:00", Text("timer_label"));
		Assert.Equal(new[] { "1 Ember 1002x500 1004x2", "2 Tide 1003x10" }, Rows("rank_list").Select(t => L(t, "rank_label") + " " + L(t, "guild_name_label")
			+ string.Concat(t.GetComponentsInChildren<KnapsackIconView>().Select(v => " " + v.icon_.spriteName + "x" + v.num_.text))));
	}
}
