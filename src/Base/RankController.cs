/*
 * Fills the leaderboard panel, with a header summarizing the player's own rank and value for the
 * chosen board and an endless list of rows. Init reads the "ranks" array from the server reply and
 * writes the header through SetLabel. It then has UIEndlessList build rows through OnInitItem,
 * which gives each row its JSON entry and board id. OnInitItem also keeps each row controller so
 * that CloseEffect can turn off every row's highlight effect.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Base
{
	public class RankController
	{
		public UIEndlessList mEndlessList;
		public GameObject mRankTabItemParent;
		public GameObject mRankTabItem;
		private GameObject mNoGuildObj;
		private GameObject mCanGuildObj;
		private GameObject mDesc;
		private GameObject mStoryStarLvSpObj;
		private UILabel mStoryStarLvLabel;
		public UILabel mDescRankLabel;
		public UILabel mDescLvLabel;
		private UILabel mLvLabel;
		private UILabel mRankLabel;
		private UILabel mRankLabel1;
		private BJLanguageTextPair mNoGuildLabel;
		private LSharpBehavior mBehavior;
		private JsonValue mRankList;
		private JsonValue mJson;
		private RankId mRankId;
		private int mRankCount;
		/// <summary>
		/// This list is cleared on every Init, so CloseEffect reaches only the rows created since
		/// the last Init.
		/// </summary>
		private List<RankItemController> mRankItemCtrList = new List<RankItemController>();

		public RankController(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			mEndlessList = mBehavior.GetCtrl("level_rank_tab").GetComponent<UIEndlessList>();
			mDescRankLabel = mBehavior.GetLabel("level_rank_desc_rank_label");
			mLvLabel = mBehavior.GetLabel("item_lv_label");
			mDescLvLabel = mBehavior.GetLabel("level_rank_desc_lv_label");
			mDesc = mBehavior.GetCtrl("level_rank_desc");
			mRankLabel = mBehavior.GetLabel("item_rankx_label");
			mRankLabel1 = mBehavior.GetLabel("item_rankx_label1");
			mRankTabItemParent = mBehavior.GetCtrl("level_rank_tab_grid");
			mRankTabItem = mBehavior.GetCtrl("level_rank_tab_item");
			mNoGuildObj = mBehavior.GetCtrl("item_no_guild");
			mCanGuildObj = mBehavior.GetCtrl("item_can_guild");
			mNoGuildLabel = mBehavior.GetTextPair("item_no_guild_label");
			// The no-guild caption is localized once here, because Init never touches it.
			mNoGuildLabel.Refresh();
		}

		public void Init(JsonValue json, RankId rankId)
		{
			mRankId = rankId;
			// The story star controls are looked up only for that board, and SetLabel's
			// story_star_lv case relies on them being set first.
			if (mRankId == RankId.story_star_lv)
			{
				mStoryStarLvSpObj = mBehavior.GetCtrl("item_story_star_lv_sprite");
				mStoryStarLvLabel = mBehavior.GetLabel("item_story_star_lv_num_label");
			}
			mJson = json;
			// The "ranks" array length becomes the row count handed to the endless list.
			mRankList = json.Get("ranks");
			mRankCount = mRankList.GetLength();
			// The header is written before the list is rebuilt, and Reposition runs last so the
			// grid lays out the freshly updated rows.
			SetLabel();
			mRankItemCtrList.Clear();
			mEndlessList.Init(OnInitItem, mRankCount, mRankTabItem);
			mEndlessList.UpdateItem();
			mRankTabItemParent.GetComponent<UIGrid>().Reposition();
		}

		/// <summary>
		/// realIndex is the zero-based position in "ranks", and the row adds 1 to display it.
		/// </summary>
		public void OnInitItem(GameObject go, int realIndex)
		{
			RankItemController item = BaseBehavior.GetControllerObj<RankItemController>(go);
			item.Init(realIndex, mRankList.Get(realIndex), mRankId);
			mRankItemCtrList.Add(item);
		}

		public void CloseEffect()
		{
			foreach (RankItemController item in mRankItemCtrList)
			{
				item.CloseItemEffect();
			}
		}

		private void SetLabel()
		{
			LanguageManager lang = LanguageManager.GetInstance();
			// Each board starts from the plain header, which the story star and guild boards change.
			mDescLvLabel.gameObject.SetActive(true);
			mLvLabel.gameObject.SetActive(true);
			mNoGuildObj.SetActive(false);
			mCanGuildObj.SetActive(true);
			if (mStoryStarLvSpObj != null)
			{
				mStoryStarLvSpObj.SetActive(false);
				mStoryStarLvLabel.gameObject.SetActive(false);
			}
			switch (mRankId)
			{
			case RankId.level:
				mDescRankLabel.text = lang.GetText("rank_role_level");
				mDescLvLabel.text = lang.GetText("level_tab_label") + ":";
				mLvLabel.text = "LV." + mJson.Get("level").GetInt().ToString();
				break;
			case RankId.popularity:
				mDescRankLabel.text = lang.GetText("rank_role_popularity");
				// The popularity board sets no caption text, so mDescLvLabel keeps whatever text
				// it already has.
				mLvLabel.text = mJson.Get("value").GetString();
				break;
			case RankId.combatPower:
				mDescRankLabel.text = lang.GetText("rank_role_combatPower");
				mDescLvLabel.text = lang.GetText("combatPower_tab_label_select") + ":";
				mLvLabel.text = mJson.Get("battleCombat").GetInt().ToString();
				break;
			case RankId.arena:
				mDescRankLabel.text = lang.GetText("rank_role_arena");
				mDescLvLabel.text = lang.GetText("combatPower_tab_label_select") + ":";
				mLvLabel.text = mJson.Get("battleCombat").GetInt().ToString();
				break;
			case RankId.eidolon:
				mDescRankLabel.text = lang.GetText("rank_role_eidolon");
				mDescLvLabel.text = lang.GetText("combatPower_tab_label_select") + ":";
				mLvLabel.text = mJson.Get("battleCombat").GetInt().ToString();
				break;
			case RankId.story_star_lv:
				mDescRankLabel.text = lang.GetText("rank_role_story_star_lv");
				// The story star board swaps the caption and value labels for the star sprite and
				// a star count.
				mDescLvLabel.gameObject.SetActive(false);
				mLvLabel.gameObject.SetActive(false);
				mStoryStarLvSpObj.SetActive(true);
				mStoryStarLvLabel.gameObject.SetActive(true);
				mStoryStarLvLabel.text = mJson.Get("value").GetInt().ToString();
				break;
			case RankId.guild:
				// A "societyLevel" field in the reply switches the header to the guild view with
				// the guild level.
				if (!mJson.Get("societyLevel").IsNull())
				{
					mNoGuildObj.SetActive(false);
					mCanGuildObj.SetActive(true);
					mLvLabel.text = mJson.Get("societyLevel").GetInt().ToString();
					mDescRankLabel.text = lang.GetText("rank_role_guild");
					mDescLvLabel.text = lang.GetText("level_tab_label") + ":";
				}
				else
				{
					mNoGuildObj.SetActive(true);
					mCanGuildObj.SetActive(false);
				}
				// When GuildManager has no guild info, the no-guild view wins even if the reply
				// carried "societyLevel", and the level labels are hidden.
				if (!IsHaveGuild())
				{
					mNoGuildObj.SetActive(true);
					mCanGuildObj.SetActive(false);
					mDescLvLabel.gameObject.SetActive(false);
					mLvLabel.gameObject.SetActive(false);
				}
				break;
			}

			// Ranks above 9999 are capped for display. For example, 12345 shows "9999+" and 9999
			// shows "9999", written to both rank labels.
			int rank = mJson.Get("rank").GetInt();
			string rankText = rank > 9999 ? "9999+" : rank.ToString();
			mRankLabel.text = rankText;
			mRankLabel1.text = rankText;
		}

		/// <summary>
		/// Reports whether the local GuildManager currently holds guild info.
		/// </summary>
		private bool IsHaveGuild()
		{
			return GuildManager.GetInstance().GetGuildInfo() != null;
		}
	}
}
