/*
 * Shows the guild spending ranking. Success reads the player's guild rank, then reads each ranked
 * guild and its rewards into ConsumptionRankInfo entries. It hands their count to an endless list
 * that builds rows on demand through OnInitItem, then starts the end-of-event countdown. Both the
 * list and the countdown depend on data that only this response provides.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Base;
using Protocol;
using SystemDelegate;
public class GuildRankActCtr : MonoBehaviour {

	protected const int DAY_TIME = 24 * 3600;
	#region GUI
	public const string GUI_PATH = "GuildRankActObj";
	public UILabel explainLab;
	public UILabel explainValue;
	public UILabel myRank;
	public UILabel myRankValue;
	public UILabel mTimerLabelDes;
	public UILabel mTimerLabel;
	public UIEndlessList list;
	public GameObject rewardItem;
	#endregion

	private Timer  mTimer;

	private long endTime;
	private List<ConsumptionRankInfo> rankInfo = new List<ConsumptionRankInfo>();


	public static GuildRankActCtr Create(GameObject parent)
	{
		GameObject go = AssetBundleLoad.Instance.CreateGameObject(GUI_PATH);
		NGUIUtility.SetParent(go, parent);
		GuildRankActCtr controller =  go.GetComponent<GuildRankActCtr>();
		controller.RequestData();
		return controller;
	}

	public void Awake()
	{
		explainLab.text = LanguageManager.GetInstance().GetText("activity_content_title_des");
		explainValue.text = LanguageManager.GetInstance().GetText("summer_act_17_des");
		mTimerLabelDes.text = LanguageManager.GetInstance().GetText("activity_title_timer_des");
		myRank.text = LanguageManager.GetInstance().GetText("rank_role_guild");
	}

	private void RequestData()
	{
		SocketNetCommand cmd = new SocketNetCommand(this, 23012, Success, Fail);
		cmd.AddField("holidayType", 1);
		cmd.AddField("eventId", 17);
		SocketManager.GetInstance().Send(cmd);
	}
	private void Success(JsonValue json)
	{
		JsonValue dataObj = json.Get("eventJo");
		endTime = dataObj.Get("endTime").GetLong();
		// The rank is shown as the server's string, with no number formatting.
		myRankValue.text = dataObj.Get ("rank").GetString();
		JsonValue targetsObj = dataObj.Get("targets");
		for (int i = 0; i < targetsObj.GetLength(); i++)
		{
			ConsumptionRankInfo info = new ConsumptionRankInfo ();
			// Each target covers a single rank, so start and end rank are equal.
			info.endRank = info.startRank = targetsObj.Get(i).Get("rank").GetInt();
			info.name = targetsObj.Get(i).Get("societyName").GetString();
			info.Items = new List<KnapsackItem>();
			// Every reward entry becomes a KnapsackItem initialised straight from its JSON.
			for ( int j = 0 ; j < targetsObj.Get(i).Get("rewardInfo").GetLength() ; j++ )
			{
				KnapsackItem item = new KnapsackItem();
				item.Init (targetsObj.Get(i).Get("rewardInfo").Get(j));
				info.Items.Add (item);
			}
			rankInfo.Add (info);
		}

		// rankInfo must be complete before this call, because OnInitItem indexes it by realIndex,
		// which runs from 0 to rankInfo.Count - 1.
		list.Init(OnInitItem, rankInfo.Count, rewardItem);


		// Same countdown rule as the shop screens: days come from whole 86400-second blocks, the
		// remainder is formatted, and 00:00 shows once the event ends.
		if (mTimer == null)
		{
			TimeDel (0f);
			mTimer = Timer.Create (this.gameObject, TimeDel, 1f, 1f);
			mTimer.StartTimer ();
		}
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

	private void Fail(JsonValue json)
	{
		
	}

	private void OnInitItem(GameObject itemObj, int realIndex)
	{
		ConsumptionRankItem item = itemObj.GetComponent<ConsumptionRankItem>();
		// The guild name is passed alongside the info that already holds it.
		item.Init(rankInfo[realIndex], rankInfo[realIndex].name);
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
