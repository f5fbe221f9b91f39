/*
 * Shows the daily discount shop. Create instantiates the prefab and sends the data request at
 * once. Success stores the end time, starts a one-second countdown and turns each target into a
 * DailyLimitBuyData. A coroutine then spawns one DailyLimitBuyItemCtr per entry from the template.
 * Purchases are handled entirely by the item controllers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using SystemDelegate;
using Base;


public class DailyLimitBuyActCtr : MonoBehaviour {

	protected const int DAY_TIME = 24 * 3600;
	#region GUI
	public const string GUI_PATH = "DailyLimitBuyObj";

	public GameObject preItem;
	public UIGrid itemParent;
	public UILabel descTip;
	public UILabel descLab;
	public UILabel mTimerLabelDes;
	public UILabel mTimerLabel;
	#endregion

	private Timer  mTimer;
	private List<DailyLimitBuyData> datas = new List<DailyLimitBuyData>();

	/// <summary>
	/// Event end, in the same seconds unit as GameManager's current time; GetLeftTime subtracts the
	/// two.
	/// </summary>
	private long endTime;

	public static DailyLimitBuyActCtr Create(GameObject parent)
	{
		GameObject go = AssetBundleLoad.Instance.CreateGameObject(GUI_PATH);
		NGUIUtility.SetParent(go, parent);
		DailyLimitBuyActCtr controller =  go.GetComponent<DailyLimitBuyActCtr>();
		controller.RequestData();
		return controller;
	}

	public void Awake()
	{
		descTip.text = LanguageManager.GetInstance().GetText("activity_content_title_des");
		descLab.text = LanguageManager.GetInstance().GetText("summer_act_19_des");
		mTimerLabelDes.text = LanguageManager.GetInstance().GetText("activity_title_timer_des");
	}

	private void RequestData()
	{
		SocketNetCommand cmd = new SocketNetCommand(this, 23012, Success, Fail);
		cmd.AddField("holidayType", 1);
		cmd.AddField("eventId", 19);
		SocketManager.GetInstance().Send(cmd);
	}

	private void Success(JsonValue json)
	{
		JsonValue dataObj = json.Get("eventJo");
		endTime = dataObj.Get("endTime").GetLong();
		JsonValue targetsObj = dataObj.Get("targets");

		// The guard keeps a repeated response from creating a second timer. Calling TimeDel(0)
		// first fills the label at once instead of after one second.
		if (mTimer == null)
		{
			TimeDel (0f);
			mTimer = Timer.Create (this.gameObject, TimeDel, 1f, 1f);
			mTimer.StartTimer ();
		}

		// A repeated response replaces the rows of the earlier one.
		datas.Clear();
		foreach (Transform row in itemParent.transform)
			if (row.gameObject != preItem)
				Destroy(row.gameObject);
		for (int i = 0; i < targetsObj.GetLength(); i++)
		{
			datas.Add (new DailyLimitBuyData(targetsObj.Get(i)));
		}
		StartCoroutine(CreateItems());
	}

	private IEnumerator CreateItems()
	{
		preItem.SetActive(true);
		for (int i = 0; i<datas.Count; i++)
		{
			GameObject go = GameObject.Instantiate(preItem);
			NGUIUtility.SetParent(go, itemParent.gameObject);
			DailyLimitBuyItemCtr item = go.GetComponent<DailyLimitBuyItemCtr>();
			item.Init(datas[i], true);
			// Waits two frames after each Init so the new row has laid itself out before the grid
			// repositions.
			yield return 0;
			yield return 0;
			itemParent.Reposition();
		}
		// The template is hidden only after all clones exist, so every clone taken from it starts
		// active.
		preItem.SetActive(false);
	}

	private void Fail(JsonValue json)
	{
		
	}

	private void TimeDel(float time)
	{
		// Example: 90061 seconds left gives day 1 and hourSecond 3661, which is formatted after
		// the localized day word. A finished or past event shows 00:00.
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
