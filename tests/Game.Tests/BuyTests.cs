/*
 * Drives the purchase dialog, the out-of-purchases tip and a coin row through their real panels,
 * by clicking named objects and reading labels. The dialog test follows the selected count through
 * the step buttons, the price delegate and the bag check at confirm.
 */
using Base;
using UnityEngine;
using Xunit;

public class BuyTests : EngineTest
{
	[Fact]
	public void BuyDialogCountFollowsTheButtonsAndIsCheckedAgainstTheBag()
	{
		KnapsackManager.GetInstance().SetItemNum(1002, 15);
		int bought = -1;
		// The last argument prices a count at three each, so the starting count of one shows 3,
		// and bought stays -1 until a confirm succeeds.
		BuyDialogPanel.Create(1002, n => bought = n, "shop_buy_content", "Buy", true, n => n * 3);
		Assert.Equal("3", Text("cost_price_label"));
		Assert.Equal("Owned: 15", Text("cost_rest_count"));
		Assert.Equal("1002", FindActive("cost_priceIcon").GetComponent<UISprite>().spriteName);
		// Plus ten from one gives 11, priced 11 × 3 = 33; the max button then lands on 15, the
		// amount owned.
		Click("wis_add10_btn");
		Assert.Equal("11", Text("wis_select_num_label"));
		Assert.Equal("33", Text("cost_price_label"));
		Click("wis_add_max_btn");
		Assert.Equal("15", Text("wis_select_num_label"));
		// 15 − 10 − 1 = 4, priced 12.
		Click("wis_sub10_btn");
		Click("wis_sub_btn");
		Assert.Equal("4", Text("wis_select_num_label"));
		Assert.Equal("12", Text("cost_price_label"));
		// The bag is checked at confirm time: with 11 of the 12 needed, the tip shows, the
		// callback is not called and the dialog stays open.
		KnapsackManager.GetInstance().SetItemNum(1002, 11);
		Click("comfirm_btn");
		Assert.Equal(-1, bought);
		Assert.Equal("knapsack_item_1002_not_enough_tip", Text("weak_tip_label"));
		Assert.NotNull(FindActive("BuyDialogPanel"));
		// With exactly 12 the callback gets the count 4, not the price, and the dialog closes.
		KnapsackManager.GetInstance().SetItemNum(1002, 12);
		Click("comfirm_btn");
		Assert.Equal(4, bought);
		Assert.Null(FindActive("BuyDialogPanel"));
	}

	[Fact]
	public void NoTimesTipFillsItsTextsOpensVipAndCloses()
	{
		// The first argument appears inside the content text and the second is shown as the title
		// as-is.
		BuyMoneyNoTimesTipController.Create("5", "buy_no_times_title");
		Assert.Equal("buy_no_times_title", Text("tip_title_label"));
		Assert.Equal("No purchases left today (5 used).\nA higher VIP level gives more.", Text("no_times_content_tip_lab"));
		Assert.Equal("buy_no_times_go_vip", Text("no_times_go_vip_label"));
		Click("no_times_go_vip_btn");
		Assert.NotNull(FindActive("VipDetailPanel"));
		Assert.NotNull(FindActive("BuyNoTimesTipDialog"));
		Click("exit_no_times_panel_container");
		Assert.Null(FindActive("BuyNoTimesTipDialog"));
	}

	[Fact]
	public void CoinRowShowsItsCritOnlyAboveOne()
	{
		GameObject parent = new GameObject("rows");
		GameObject template = Resources.Load<GameObject>("BuyCoinItem");
		BuyCoinItemController crit = BuyCoinItemController.Create(parent, template, JsonValue.Parse("{\"costNum\":10,\"coin\":5000,\"coinCrit\":3}"));
		BuyCoinItemController plain = BuyCoinItemController.Create(parent, template, JsonValue.Parse("{\"costNum\":20,\"coin\":9000,\"coinCrit\":1}"));
		Assert.Equal("10", crit.itemCostNum_.text);
		Assert.Equal("5000", crit.itemGetNum_.text);
		Assert.True(crit.critNum_.gameObject.activeSelf);
		Assert.Equal("Crit x3", crit.critNum_.text);
		Assert.Equal("9000", plain.itemGetNum_.text);
		Assert.False(plain.critNum_.gameObject.activeSelf);
	}
}
