/*
 * Starts the game with a fixed login (server time, hero level 30 and five item types in the bag)
 * and checks the warehouse tables, the sell dialog and the turning disc. Each request is recorded
 * as its id and JSON, and every Reply answers one later request of that id, so replies are queued
 * before the click that sends them. The wheel tests spend 1002 (the item GetDiamond reads), watch
 * the lock collider and mIsTurning during a spin, and read the disc angle after a fixed time.
 */
using System;
using System.Linq;
using Base;
using UnityEngine;
using Xunit;

public class WarehouseTests : EngineTest
{
	/// <summary>
	/// This is the login's serverTime, and the countdown below is measured from it.
	/// </summary>
	const long Now = 1700000040;

	/// <summary>Logs in as the start does: GameManager starts the warehouse, whose tables load over the next frames, and opens the panels.</summary>
	static void Login(params string[] panels)
	{
		Reply((int)NetType.CG_REQ_LOGIN, "{\"serverTime\":" + Now + ",\"hero\":{\"level\":30},\"items\":[{\"type\":1001,\"num\":500},"
			+ "{\"type\":1002,\"num\":30},{\"type\":1003,\"num\":3},{\"type\":1004,\"num\":1},{\"type\":1005,\"num\":2}]}");
		GameManager.launchArgs = new[] { "MainScene" }.Concat(panels).ToArray();
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frames(4);
	}

	static bool Enabled(string button)
	{
		return FindActive(button).GetComponent<Collider>().enabled;
	}

	/// <summary>A wheel of that many slots: slot i gives the (i mod 8)-th type, hit id 11 + i.</summary>
	static JsonValue Wheel(int freeLeft, int slots = 8, int used = 0)
	{
		// With 12 slots the types repeat: slot 8 gives 1003 again, with hit id 19.
		int[] types = { 1003, 70001, 60002, 1002, 1001, 1004, 3201, 1005 };
		string targets = string.Join(",", Enumerable.Range(0, slots).Select(i => "{\"type\":" + types[i % 8] + ",\"num\":2,\"hitId\":" + (11 + i) + "}"));
		// perCostMoney 50 is the price the disc shows in turn_cost.
		return JsonValue.Parse("{\"eventJo\":{\"perCostMoney\":50,\"fetchFreeCount\":" + freeLeft + ",\"hasFetchFreeNum\":" + used + ",\"targets\":[" + targets + "]}}");
	}

	[Fact]
	public void GameManagerStartsTheWarehouseWhoseTablesAnswerTheLookups()
	{
		Login();
		WarehouseManager warehouse = WarehouseManager.GetInstance();
		Assert.Equal(120, warehouse.GetItemPrice(1003));
		Assert.Equal(1001, warehouse.GetItemCurrencyType(1003));
		// 1005 has no price, which the failed-sale test uses for the plain fail message.
		Assert.Equal(0, warehouse.GetItemPrice(1005));
		Assert.NotNull(warehouse.GetGiftItemConfig(3202));
		Assert.Equal(new[] { 1, 2 }, warehouse.GetFlowerActions().Keys.OrderBy(k => k));
		Assert.Equal(11, warehouse.GetFlowerActions()[2].flower);
		Assert.Equal(new[] { 2, 3 }, warehouse.GetZoneActions().Keys.OrderBy(k => k));
		Assert.Equal(1001, warehouse.GetZoneActions()[2].costinfo.items[0].GetItemType());
		// The countdown falls within a day of Now and lands at 5 o'clock local time.
		Assert.InRange(warehouse.GetCountdown() - Now, 1, 86400);
		Assert.Equal(new TimeSpan(5, 0, 0), DateTimeOffset.FromUnixTimeSeconds(warehouse.GetCountdown()).ToLocalTime().TimeOfDay);
	}

	[Fact]
	public void SellDialogOpensOnlyForAHeldItemKeepsTheCountWithinTheBagAndSellsOnConfirm()
	{
		// Of the three launch args only 1003 is a held item, and the dialog found is the one for
		// it.
		Login("WarehouseItemSellPanel:1009", "WarehouseItemSellPanel:x", "WarehouseItemSellPanel:1003");
		WarehouseItemSellController sell = BaseBehavior.GetControllerObj<WarehouseItemSellController>(FindActive("WarehouseItemSellPanel"));
		int[] sold = null;
		sell.actSellItemSuccess = (type, n) => sold = new[] { type, n };
		// Subtracting at 1 stays at 1 and leaves the subtract button disabled.
		Click("wis_subtractl_btn");
		Assert.Equal("item_1003_name", Text("item_head_name_label"));
		Assert.Equal("1001", sell.mOnePriceCurrencyView.icon_.spriteName);
		Assert.Equal("1/3", Text("wis_select_num_label"));
		// The total is the count times 120, the price of 1003: 1 gives 120 and 3 gives 360.
		Assert.Equal("120", Text("wis_get_total_prices_currency_label"));
		Assert.False(Enabled("wis_subtractl_btn"));
		Click("wis_add_btn");
		Click("wis_add_btn");
		Assert.Equal("3/3", Text("wis_select_num_label"));
		Assert.Equal("360", Text("wis_get_total_prices_currency_label"));
		// At the bag count of 3, add and max are both disabled.
		Assert.False(Enabled("wis_add_btn") || Enabled("wis_max_btn"));
		Click("wis_subtractl_btn");
		Assert.Equal("2/3", Text("wis_select_num_label"));
		Assert.True(Enabled("wis_add_btn") && Enabled("wis_max_btn"));
		Click("wis_max_btn");
		Assert.Equal("3/3", Text("wis_select_num_label"));
		// The reply sets the bag: 1003 drops to 0 and 1001 rises to 860, which is 500 plus 360.
		Reply(20105, "{\"sc\":0,\"items\":[{\"type\":1003,\"num\":0},{\"type\":1001,\"num\":860}]}");
		Click("wis_affirm_sell_btn");
		Assert.Equal("20105 {\"isHeroEquipment\":0,\"itemId\":1003,\"itemNum\":3}", GameServer.requests.Last());
		Assert.Equal(new[] { 1003, 3 }, sold);
		Assert.Equal(860, KnapsackManager.GetInstance().GetItemNum(1001));
		Assert.Null(FindActive("WarehouseItemSellPanel"));
	}

	[Fact]
	public void FailedSaleTellsTheLevelNeededOrFailsPlainlyForAnUnpricedItem()
	{
		Login();
		// The sc 1 reply is the failure for both sales below.
		Reply(20105, "{\"sc\":1}");
		WarehouseItemSellController.Create(1004);
		// 1004 is held once, so add and max open already disabled.
		Assert.False(Enabled("wis_add_btn") || Enabled("wis_max_btn"));
		Click("wis_affirm_sell_btn");
		// For 1004 the fail tip gives the hero level needed; for 1005, whose price is 0, it is the
		// plain sell_item_fail key.
		Assert.Equal("Hero level 40 is needed to sell this.", Text("weak_tip_label"));
		Assert.Null(FindActive("WarehouseItemSellPanel"));
		FrameLoop.Run(2.5f);
		WarehouseItemSellController.Create(1005);
		Click("wis_affirm_sell_btn");
		Assert.Equal("sell_item_fail", Text("weak_tip_label"));
		Assert.Null(FindActive("WarehouseItemSellPanel"));
	}

	[Fact]
	public void WheelShowsItsRewardsAndSpinsToTheHitSlotWhenPaid()
	{
		Login();
		GameObject parent = new GameObject("activity");
		int refreshed = 0;
		// A slot count of 10 gives no disc, while 8 builds one.
		Assert.Null(TurningDiscTypeController.Create(10, parent, null, Wheel(0)));
		TurningDiscTypeController disc = TurningDiscTypeController.Create(8, parent, () => refreshed++, Wheel(0));
		Assert.Equal("50", Text("turn_cost"));
		// With no free spins left, the cost of 50 shows and turn_free stays hidden.
		Assert.Null(FindActive("turn_free"));
		Assert.Null(FindActive("discReward_obj"));
		Assert.Equal("item_1002_name", FindActive("discReward_pos_3").GetComponentInChildren<UILabel>().text);
		GameObject eidolon = FindActive("discReward_pos_1");
		// Slots 1 and 2, types 70001 and 60002, show xx|xx|xx| in their second label.
		Assert.Equal("xx|xx|xx|", eidolon.GetComponentsInChildren<UILabel>()[1].text);
		Assert.False(FindObjBJUtility.FindChild(eidolon, "Eidolon_BattleType_Obj").activeSelf);
		Assert.Equal("xx|xx|xx|", FindActive("discReward_pos_2").GetComponentsInChildren<UILabel>()[1].text);

		// The bag holds 30 of 1002, under the cost of 50, so the tap only shows a tip; the one
		// request is the login.
		Click("begin_btn");
		Assert.Equal("tip_not_enough_diamon", Text("weak_tip_label"));
		Assert.Single(GameServer.requests);
		// 80 covers the cost; the reply hits id 13, which is slot 2, and sets 1002 to 30.
		KnapsackManager.GetInstance().SetItemNum(1002, 80);
		Reply(23013, "{\"sc\":0,\"hitId\":13,\"items\":[{\"type\":1002,\"num\":30},{\"type\":60002,\"num\":2}]}");
		Click("begin_btn");
		Assert.Equal("23013 {\"holidayType\":1,\"eventId\":3}", GameServer.requests.Last());
		// The lock collider is up during the spin, and a second tap sends no request.
		Assert.NotNull(FindActive("lock_collider"));
		Click("begin_btn");
		Assert.Equal(2, GameServer.requests.Count);
		Assert.True(EidolonManager.GetInstance().GetIsWaitLotTip());
		// After 2.1 seconds the disc sits near 90 degrees (slot 2 times 45 for 8 slots); the bag
		// still reads 80 until the spin ends, and the new count and the refresh callback apply 2
		// seconds later.
		FrameLoop.Run(2.1f);
		Assert.InRange(FindActive("discReward").transform.eulerAngles.z, 88f, 92f);
		Assert.Equal(80, KnapsackManager.GetInstance().GetDiamond());
		FrameLoop.Run(2f);
		Assert.Equal(30, KnapsackManager.GetInstance().GetDiamond());
		Assert.Equal(1, refreshed);
		Assert.Null(FindActive("lock_collider"));
		// Ending a spin clears the lock, mIsTurning and the wait flag.
		Assert.False(disc.mIsTurning || EidolonManager.GetInstance().GetIsWaitLotTip());
	}

	[Fact]
	public void WheelOpenedAtStartUnlocksOnAFailOrAMissAndRefreshesItsFreeSpinsAfterAHit()
	{
		// The wheel reply is queued before login because opening TurningDisc at start requests it
		// as the second request.
		Reply(23012, Wheel(1, 12).ToString());
		Login("TurningDisc");
		Assert.Equal("23012 {\"holidayType\":1,\"eventId\":3}", GameServer.requests[1]);
		TurningDiscTypeController disc = BaseBehavior.GetControllerObj<TurningDiscTypeController>(FindActive("turningDisc_twelve"));
		// One free spin left shows the free label in place of the cost.
		Assert.Equal("other_active_circle_disc_free", Text("turn_free"));
		Assert.Null(FindActive("turn_cost"));
		// A non-zero sc, and then a reply with no hitId, each end the spin at once and unlock
		// without turning.
		Reply(23013, "{\"sc\":5}");
		Click("begin_btn");
		Assert.NotNull(FindActive("ficker"));
		Assert.Null(FindActive("lock_collider"));
		Assert.False(disc.mIsTurning || EidolonManager.GetInstance().GetIsWaitLotTip());
		Reply(23013, "{\"sc\":0}");
		Click("begin_btn");
		Assert.Null(FindActive("lock_collider"));
		Assert.False(disc.mIsTurning || EidolonManager.GetInstance().GetIsWaitLotTip());
		// Hit 16 is slot 5, and at 30 degrees per slot for 12 slots the disc stops near 150; the
		// wheel reply with one free spin used is queued for the reload after the hit.
		Reply(23013, "{\"sc\":0,\"hitId\":16}");
		Reply(23012, Wheel(1, 12, 1).ToString());
		Click("begin_btn");
		FrameLoop.Run(4.2f);
		Assert.InRange(FindActive("discReward").transform.eulerAngles.z, 148f, 152f);
		// With the free spin used, the cost shows again, and 30 of 1002 is too little, so the tap
		// ends in a tip.
		Assert.Equal("50", Text("turn_cost"));
		Click("begin_btn");
		Assert.Equal("tip_not_enough_diamon", Text("weak_tip_label"));
		// The six requests are the login, two wheel loads and three spins.
		Assert.Equal(6, GameServer.requests.Count);
	}
}
