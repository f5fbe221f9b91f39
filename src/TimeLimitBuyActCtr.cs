/*
 * Shows goods that unlock one per event day. Success builds a tab per target day and a per-day
 * list of DailyLimitBuyData. RefreshList fills a pool of reused rows for the selected day, and
 * IsCanBuy compares the server clock with the event start to lock later days. Each row receives
 * IsCanBuy as its purchase check, so one rule drives both the tab lock icons and buying. The
 * countdown works as in the daily shop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using SystemDelegate;
using Base;


public class TimeLimitBuyActCtr : MonoBehaviour {

	protected const int DAY_TIME = 24 * 3600;
	#region GUI
	public const string GUI_PATH = "TimeLimitBuyObj";

	public GameObject preItem;
	public UIGrid itemParent;
	public GameObject toggleItem;
	public UITable toggleParent;
	public UILabel descTip;
	public UILabel descLab;
	public UILabel mTimerLabelDes;
	public UILabel mTimerLabel;
	#endregion

	private Timer  mTimer;

	private long beginTime;
	private long endTime;
	/// <summary>
	/// Day of the list currently shown. It starts at 0, so the first real day always refreshes.
	/// </summary>
	private int curDay_;
	/// <summary>
	/// Event start as a DateTime shifted into the server's time zone. IsCanBuy needs it, so Success
	/// sets it before building any tab.
	/// </summary>
	private DateTime beginT;
	private Dictionary<int, List<DailyLimitBuyData>> data_ = new Dictionary<int, List<DailyLimitBuyData>>();
	/// <summary>
	/// The row pool only grows; rows beyond the current day's goods are hidden, not destroyed.
	/// </summary>
	private List<DailyLimitBuyItemCtr> items = new List<DailyLimitBuyItemCtr> ();

	public static TimeLimitBuyActCtr Create(GameObject parent)
	{
		GameObject go = AssetBundleLoad.Instance.CreateGameObject(GUI_PATH);
		NGUIUtility.SetParent(go, parent);
		TimeLimitBuyActCtr controller =  go.GetComponent<TimeLimitBuyActCtr>();
		controller.RequestData();
		return controller;
	}

	public void Awake()
	{
		descTip.text = LanguageManager.GetInstance().GetText("activity_content_title_des");
		descLab.text = LanguageManager.GetInstance().GetText("summer_act_21_des");
		mTimerLabelDes.text = LanguageManager.GetInstance().GetText("activity_title_timer_des");
	}

	private void RequestData()
	{
		SocketNetCommand cmd = new SocketNetCommand(this, 23012, Success, Fail);
		cmd.AddField("holidayType", 1);
		cmd.AddField("eventId", 21);
		SocketManager.GetInstance().Send(cmd);

	}

	private void CreateTabItem(int day)
	{
		GameObject go = NGUITools.AddChild(toggleParent.gameObject, toggleItem);
		// The tab's name holds its day so OnClickTab can parse it back.
		go.name = day.ToString();
		go.transform.Find("tab_label").GetComponent<UILabel>().text = string.Format (LanguageManager.GetInstance().GetText("grow_bg_reward_item_name"), day);
		go.transform.Find("tab_label_select").GetComponent<UILabel>().text = string.Format (LanguageManager.GetInstance().GetText("grow_bg_reward_item_name"), day);

		// Day 1 starts selected; calling Start applies the toggle value right away.
		if (day == 1) {
			go.GetComponent<UIToggle> ().value = true;
			go.GetComponent<UIToggle> ().Start ();
		}
		// The lock icon is set from IsCanBuy at the moment the tab is built.
		go.transform.Find ("tabLock").gameObject.SetActive (!IsCanBuy (day));
		UIEventListener.Get (go).onClick = OnClickTab;
	}

	public void OnClickTab(GameObject go)
	{
		int day = int.Parse (go.name);
		RefreshList (day);
	}

	private void RefreshList(int day)
	{
		// Clicking the current tab does nothing, and an unknown day leaves the list unchanged.
		if(curDay_ == day)
		{
			return;
		}
		if(data_.ContainsKey(day))
		{
			curDay_ = day;
			if(data_[curDay_] != null)
			{
				for(int i = 0; i < data_[curDay_].Count; ++i)
				{
					// Grows the pool on demand. With 3 rows pooled and 5 goods, two rows are added
					// and all five are re-initialised.
					if(i >= items.Count)
					{
						GameObject go = NGUITools.AddChild(itemParent.gameObject, preItem);
						
						items.Add(go.GetComponent<DailyLimitBuyItemCtr>());
					}
					items[i].gameObject.SetActive(true);
					items[i].Init(data_[curDay_][i], false);
					// OnBuy reads this only on click, so setting it after Init is enough.
					items[i].isCanBuy = IsCanBuy;
				}
				for(int i = data_[curDay_].Count; i < items.Count; ++i)
				{
					items[i].gameObject.SetActive(false);
				}
			}
			else
			{
				for(int i = 0; i < items.Count; ++i)
				{
					items[i].gameObject.SetActive(false);
				}
			}
		}
		preItem.SetActive (false);
		itemParent.repositionNow = true;
	}

	public bool IsCanBuy(int day)
	{
		// Day 1 is always open. For day n, beginT plus n-1 days is cut to midnight, and the day
		// opens once net time passes that midnight. If the event begins mid-afternoon, day 2 opens
		// at the next midnight rather than 24 hours later.
		if (day == 1) 
		{
			return true;
		}
		DateTime netTime = ActivityDataManager.instance.GetNetTimeDate();
		DateTime limitBuyDate = beginT.AddDays (day - 1);
		DateTime tmpDat = new DateTime (limitBuyDate.Year, limitBuyDate.Month, limitBuyDate.Day);
		if (netTime > tmpDat) {
			return true;
		} 
		return false;
	}

	private void Success(JsonValue json)
	{
		JsonValue dataObj = json.Get("eventJo");
		endTime = dataObj.Get("endTime").GetLong();
		beginTime = dataObj.Get("beginTime").GetLong();

		if (mTimer == null)
		{
			TimeDel (0f);
			mTimer = Timer.Create (this.gameObject, TimeDel, 1f, 1f);
			mTimer.StartTimer ();
		}

		beginT = DateTime.MinValue;
		DateTime  currentTime = new DateTime(1970, 1, 1, 0, 0, 0);
		// beginTime is seconds since the Unix epoch. NetTimeZone hours are added as seconds (8
		// adds 28800), giving the server's local clock.
		beginT = currentTime.AddSeconds(beginTime + ActivityDataManager.instance.NetTimeZone * 3600);


		JsonValue targetsObj = dataObj.Get("targets");
		for (int i = 0; i < targetsObj.GetLength(); i++)
		{
			JsonValue target = targetsObj.Get(i);
			// Goods for a repeated day are appended to one list, while each target still adds its
			// own tab.
			int day = target.Get("day").GetInt ();
			CreateTabItem (day);
			if (!data_.ContainsKey (day)) {
				data_ [day] = new List<DailyLimitBuyData> ();
			}
			JsonValue goodsObj = target.Get("goods");
			for (int g = 0; g < goodsObj.GetLength(); g++)
			{
				DailyLimitBuyData data = new DailyLimitBuyData();
				data.id = goodsObj.Get(g).Get("id").GetInt();
				data.discounted = goodsObj.Get(g).Get("discount").GetFloat() / 10f;
				data.vipLimit = goodsObj.Get(g).Get("vipLevel").GetInt();
				data.costValue = goodsObj.Get(g).Get("price").GetInt();
				data.maxCount = goodsObj.Get(g).Get("maxCount").GetInt();
				data.remain = goodsObj.Get(g).Get("remainCount").GetInt();
				data.hasBuy = goodsObj.Get(g).Get("hasBuy").GetInt();
				data.item = KnapsackItem.Create(goodsObj.Get(g).Get("type").GetInt(), goodsObj.Get(g).Get("num").GetInt(), 0);

				data.day = day;
				data.discountValue = (int)(data.costValue * data.discounted / 10f);
				data_ [day].Add (data);
			}
			// The first target's day is shown at once, before the remaining tabs exist.
			if (i == 0) {
				RefreshList (day);
			}
		}
		// Hiding the template after cloning keeps it out of the table layout.
		toggleItem.SetActive (false);
		toggleParent.repositionNow = true;

	}

	private void Fail(JsonValue json)
	{

	}

	private void TimeDel(float time)
	{
		long leftTime = GetLeftTime();
		int day = (int)(leftTime / DAY_TIME);
		day = day > 0 ? day : 0;
		long hourSecond = leftTime % DAY_TIME;
		if (leftTime <= 0)
		{
			mTimerLabel.text = "00:00";
		}
		else
			mTimerLabel.text =  day +LanguageManager.GetInstance().GetText("activity_title_time_day") + " " +Timer.GetFormatTime(hourSecond, false);
	}

	public long GetLeftTime()
	{
		long currentTime = GameManager.GetInstance().GetCurrentTime(); 
		return endTime - currentTime;
	}

	public void Close()
	{
		if (this.gameObject != null) 
		{
			this.gameObject.SetActive(false);
			Destroy (this.gameObject);
		}
	}
}
