/*
 * Drives one shop row on both screens. Init fills labels, the reward icon and the buttons from a
 * DailyLimitBuyData. OnBuy runs client-side checks before sending a purchase, and Success or Fail
 * update that same data object and re-enable clicking. The isDailyBuy flag chooses which request
 * fields identify the good.
 */
using UnityEngine;
using NS_Base= Base;
using Base;
using Protocol;

using SystemDelegate;
public class DailyLimitBuyItemCtr : MonoBehaviour {

	/// <summary>
	/// Supplied by the time-limited screen to block purchases for days not yet unlocked; the daily
	/// screen leaves it null, so the day check is skipped there.
	/// </summary>
	public delegate bool IsCanBuy(int day); 

	public UILabel discountedLab;
	public UILabel costLab;
	public UILabel discountedCostLab;
	public UILabel costValue;
	public UILabel discountedValue;
	public UILabel vipTipLab;
	public UILabel tipLab;
	public UILabel ableBtnLab;
	public UILabel unableBtnLab;
	public GameObject  vipTipObj;
	public GameObject ableBtn;
	public GameObject unableBtn;
	public GameObject knapsackItem;

	private DailyLimitBuyData data_;
	public IsCanBuy isCanBuy;
	private bool isDailyLimitBuy = true;
	/// <summary>
	/// Cleared while a purchase request is in flight so repeated clicks cannot send duplicates;
	/// Success and Fail both set it back.
	/// </summary>
	private bool isCanClick = true; 

	public void Awake()
	{
		unableBtnLab.text = LanguageManager.GetInstance().GetText("store_item_buyed_label");
		ableBtnLab.text = LanguageManager.GetInstance().GetText("growth_fund_btn_lab");
		costLab.text = LanguageManager.GetInstance().GetText("super_gift_nor_price");
		discountedCostLab.text = LanguageManager.GetInstance().GetText("super_gift_now_price");

	}

	public void Init(DailyLimitBuyData data, bool isDailyBuy)
	{
		data_ = data;
		isCanClick = true;
		isDailyLimitBuy = isDailyBuy;
		if (data.vipLimit == 0) {
			if (vipTipObj) {
				vipTipObj.SetActive (false);
			}
			if (vipTipLab) {
				vipTipLab.text = string.Empty;
			}
		} else {
			if (vipTipObj) {
				vipTipObj.SetActive (true);
			}
			if (vipTipLab) {
				vipTipLab.text = string.Format (LanguageManager.GetInstance ().GetText ("vip_buy_tip"), data.vipLimit);
			}
		}
		discountedLab.text = string.Format(LanguageManager.GetInstance().GetText("act_discount_unit_discount"),  data.discounted);

		costValue.text = data.costValue.ToString();
		discountedValue.text = data.discountValue.ToString();
		tipLab.text = string.Format(LanguageManager.GetInstance().GetText("remain_tip_label"), data.remain);


		KnapsackItemController itemctr = BaseBehavior.GetControllerObj<NS_Base.KnapsackItemController>(knapsackItem);
		itemctr.Refresh(data.item, false, false);

		ItemPriceConfig priceConfig = WarehouseManager.GetInstance().GetItemPriceConfig(data.item.GetItemType());

		// Quality 0 is used when the item has no price config.
		int quality = 0;
		if (priceConfig != null) {
			quality = priceConfig.GetQuality ();
		}
		Color nameColor = GlobalConfig.GetInstance ().GetQualityColor (quality);
		itemctr.RefreshNameColor (nameColor);

		// Either an earlier purchase or zero stock shows the disabled button.
		RefreshBtn(data.hasBuy == 1 || data.remain == 0);
		// Assigning replaces any earlier handler, so re-initialising a pooled row does not stack
		// click handlers.
		UIEventListener.Get (ableBtn).onClick = OnBuy;

	}

	private void OnBuy(GameObject go)
	{
		// Checks run in this order, each showing its own tip and stopping: already bought, too
		// little of costType for discountValue, VIP level too low, no stock, day locked.
		if (data_.hasBuy == 1) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("store_aready_bought"), true);
			return;
		}
		if (KnapsackManager.GetInstance().GetItemNum(data_.costType) < data_.discountValue)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("knapsack_item_1002_not_enough_tip"), true);
			return;
		}
		if (data_.vipLimit > PlayerInfo.GetInstance().GetVipLevel())
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("vip_tip_lab"), true);
			return;
		}

		if ( data_.remain == 0){
			WeakTipController.Create(LanguageManager.GetInstance().GetText("network_error_2806"), true);
			return;
		}

		if (isCanBuy != null && !isCanBuy(data_.day)) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("buy_day_tip"), Color.red);
			return;
		}


		if (isCanClick) {
			isCanClick = false;

			SocketNetCommand cmd = new SocketNetCommand(23013, Success, Fail);
			cmd.AddField("holidayType", 1);
			// The time-limited screen identifies a good by day plus id. The daily screen passes
			// the good's id as targetIndex.
			if (!isDailyLimitBuy) {
				cmd.AddField ("targetIndex", data_.day);
				cmd.AddField ("id", data_.id);
				cmd.AddField ("eventId", 21);
			} else {
				cmd.AddField ("eventId", 19);
				cmd.AddField ("targetIndex", data_.id);
			}
			SocketManager.GetInstance().Send(cmd);
		}


	}
	private void Success (JsonValue json)
	{
		RewardManager.GetInstance().ProcessCurrency(json, true, false);
		// Updates the shared data object in place, so a later Init from the same data shows the
		// purchase.
		data_.hasBuy = 1;
		data_.remain--;
		tipLab.text = string.Format(LanguageManager.GetInstance().GetText("remain_tip_label"), data_.remain);
		RefreshBtn(true);
		isCanClick = true;
	}

	private void RefreshBtn(bool isUnable)
	{
		ableBtn.SetActive(!isUnable);
		unableBtn.SetActive(isUnable);
		// The disabled label reads as bought only when hasBuy is 1. A sold-out good this player
		// never bought gets the other label.
		if (data_.hasBuy == 1){
			unableBtnLab.text = LanguageManager.GetInstance().GetText("store_item_buyed_label");
		}else{
			unableBtnLab.text = LanguageManager.GetInstance().GetText("growth_fund_btn_lab");
		}
	}

	private void Fail (JsonValue json)
	{
		int sc = json.Get("sc").GetInt();
		if ( sc == 2806)
		{
			// Code 2806 marks stock empty and shows the same tip as the zero-stock guard. Code
			// 1601 reuses the VIP tip, and any other code gets a generic failure tip.
			data_.remain = 0;
			RefreshBtn(true);
			WeakTipController.Create(LanguageManager.GetInstance().GetText("network_error_2806"), true);
		}else if(sc == 1601)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("vip_tip_lab"), true);
		}else
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("guild_tip_buy_fail"), true);
		}
		isCanClick = true;
	}
}
