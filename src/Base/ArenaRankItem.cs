/*
 * Controls one row of the arena leaderboard, bound to one rank entry by Init. Ranks 1 to 3 show a
 * medal sprite in place of the number, and higher ranks show the number in two labels with all
 * medals hidden. Its detail button hands the stored entry to the owning ArenaRankController, which
 * opens the player detail menu, so Init must have run before a click.
 */
using UnityEngine;
using Newtonsoft.Json;

/**
 * 排行榜列表项
 */
namespace Base
{
	public class ArenaRankItem
	{
		private LSharpBehavior mBehavior;
		private string gpId_;
		private UILabel rank;		// 排名
		private UILabel rank1;
		private UILabel level;		// 等级
		private UILabel heroName;	// 英雄姓名
		// 奖牌
		private UISprite firstLab_;
		private UISprite secondLab_;
		private UISprite thirdLab_;
		// 战力 和 排行
		private BJLanguageTextPair mPowerLabel_;      // 战力 
		private BJLanguageTextPair mDetailMenuLabel_; //排行榜详情文字(名品馆)
		
		private UILabel powerValueLabel_;
		// 详情
		private GameObject detailMenuBtn_; // 标兵--名品馆
		private int praiseCount_;  // 被膜拜次数
		
		private GameObject arenaRankMenu_;
		private int rankValue;
		private JsonValue mJson;
		
		private ArenaRankController ctrl_;
		public ArenaRankItem(LSharpBehavior behavior)
		{			
			mBehavior = behavior;
			firstLab_ = mBehavior.GetSprite("arena_rank_level_first_label");
			secondLab_ = mBehavior.GetSprite("arena_rank_level_second_label");
			thirdLab_ = mBehavior.GetSprite("arena_rank_level_third_label");
			rank = mBehavior.GetLabel("arena_rankvalue_label");
			rank1 = mBehavior.GetLabel("arena_rankvalue_label1");
			level = mBehavior.GetLabel("arena_ranklevelvalue_label");
			heroName = mBehavior.GetLabel("arena_rankname_label");
			//战力
			mPowerLabel_ = mBehavior.GetTextPair("arena_rank_power_label");
			mDetailMenuLabel_ = mBehavior.GetTextPair("arena_detail_menu_label");
			mPowerLabel_.Refresh();
			// A colon is added once, after Refresh, so the power caption reads as a prefix to the
			// value label.
			mPowerLabel_.label.text = mPowerLabel_.label.text + ":";
			mDetailMenuLabel_.Refresh();
			powerValueLabel_ = mBehavior.GetLabel("arena_rank_powervalue_label");
			
			//详情
			detailMenuBtn_ = mBehavior.GetCtrl("arena_detail_menu_btn");
			// The handler sends the entry stored by Init, so it follows whichever entry the row
			// was last bound to.
			UIEventListener.Get(detailMenuBtn_).onClick = InitRankInfoDetail;
		}
		
		public static ArenaRankItem Create(GameObject preItem, GameObject parent)
		{
			GameObject go = NGUITools.AddChild(parent, preItem);
			go.SetActive(true);
			
			ArenaRankItem rankItem = BaseBehavior.GetControllerObj<ArenaRankItem>(go);

			return rankItem;
		}
		
		// Use this for initialization
		public void Start () {
		}
		
		public void Init(JsonValue json, ArenaRankController ctrl)
		{
			ctrl_ = ctrl;
			mJson = json;
			gpId_ = json.Get("gpId").ToString();
			// For example, rank 2 hides the number and shows the second medal, while rank 7 writes
			// 7 into both rank labels and hides all three medals.
			rankValue = json.Get("arenaRank").GetInt();
			// A reused row may still show an earlier entry's medal.
			firstLab_.gameObject.SetActive(false);
			secondLab_.gameObject.SetActive(false);
			thirdLab_.gameObject.SetActive(false);
			// 1--3位排行没有具体的名次，只有奖牌
			if(rankValue == 1)
			{
				rank.gameObject.SetActive(false);
				firstLab_.gameObject.SetActive(true);
			}
			else if(rankValue == 2)
			{
				rank.gameObject.SetActive(false);
				secondLab_.gameObject.SetActive(true);
			}
			else if(rankValue == 3)
			{
				rank.gameObject.SetActive(false);
				thirdLab_.gameObject.SetActive(true);
			}
			else
			{ 
				rank.text = rankValue.ToString();
				//4位以后开始有排名
				rank1.text = rank.text;
			}
			
			// This step makes a row show its number again after it displayed a medal for an
			// earlier entry.
			if(rankValue > 3)
			{ 
				rank.gameObject.SetActive(true);
			}
			
			// level heroname power
			level.text = json.Get("level").ToString();
			heroName.text = json.Get("name").ToString();
			// Power is read as an int and printed again, so it shows as a plain integer.
			powerValueLabel_.text = json.Get("battleCombat").GetInt().ToString();
		}
		
		private void InitRankInfoDetail(GameObject go)
		{
			ctrl_.LoadArenaRankMenu(mJson, detailMenuBtn_);
		}
	}
}
