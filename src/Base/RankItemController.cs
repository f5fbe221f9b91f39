/*
 * Draws one leaderboard row and reacts to taps on it. Init picks the layout from the board type
 * and the zero-based index. Guild boards show a guild logo and the leader's name, and other boards
 * show the player's icon, or the eidolon's on the eidolon board, plus the guild name. Rows 1 to 3
 * use medal objects, the blue effect and the larger role block, while later rows print their
 * number. A tap opens the guild popup on guild boards; otherwise it sends a socket request for the
 * tapped player and opens RankPlayerInfoController with both the row JSON and the reply.
 */
using UnityEngine;

namespace Base
{
	public class RankItemController
	{
		private const string SINGULAR_NAME = "tanch01_title";
		private const string EVEN_NAME = "chendi";

		private GameObject mItemRankObj1;
		private GameObject mItemRankObj2;
		private GameObject mItemRankObj3;
		private GameObject mItemRankObjOther;
		private GameObject mItemHeroObj1;
		private GameObject mItemHeroObj2;
		private GameObject mItemRoleObj1_3;
		private GameObject mItemRoleObjOther;
		private GameObject mIconParent;
		private GameObject mPaihangBangEffectBlue;
		private UISprite mGuildIcon;
		private GameObject mStoryStarLvSpObj;
		private UILabel mStoryStarLvLabel;
		private GameObject mStoryStarLvSpObj11;
		private UILabel mStoryStarLvLabel11;
		private UILabel mRankLabel;
		private UILabel mRankLabel1;
		private UILabel mRoleLabel1_3;
		private UILabel mRoleGuildNameLabel1_3;
		private UILabel mRoleLabelOther;
		private UILabel mRoleGuildNameLabelOther;
		private UILabel mDescLvLabel1_3;
		private UILabel mDescLvLabelOther;
		private UILabel mLvLabel1_3;
		private UILabel mLvLabelOther;
		private LSharpBehavior mBehavior;
		private int mRankNum;
		private RankId mRankId;
		private JsonValue mJson;
		private KnapsackIconView mView;
		private int mPlayerType;
		private BJLanguageTextPair[] mTexts;
		private UILabel mItemRoleGuildLabel_1_3;
		private UILabel mItemRoleGuildLabelOther;

		public RankItemController(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			mItemRankObj1 = mBehavior.GetCtrl("item_rank_1");
			mItemRankObj2 = mBehavior.GetCtrl("item_rank_2");
			mItemRankObj3 = mBehavior.GetCtrl("item_rank_3");
			mItemRankObjOther = mBehavior.GetCtrl("item_rank_other");
			mItemHeroObj1 = mBehavior.GetCtrl("item_hero_1");
			mItemHeroObj2 = mBehavior.GetCtrl("item_hero_2");
			mItemRoleObj1_3 = mBehavior.GetCtrl("item_role_1_3");
			mItemRoleObjOther = mBehavior.GetCtrl("item_role_other");
			mIconParent = mBehavior.GetCtrl("arena_recordiconbg_sprite");
			mGuildIcon = mBehavior.GetSprite("guildSprite");
			mPaihangBangEffectBlue = mBehavior.GetCtrl("paihangbang_effect_blue");
			mRankLabel = mBehavior.GetLabel("item_rank_label");
			mRankLabel1 = mBehavior.GetLabel("item_rank_label1");
			mRoleLabel1_3 = mBehavior.GetLabel("item_role_label_1_3");
			mRoleGuildNameLabel1_3 = mBehavior.GetLabel("item_role_guild_name_label_1_3");
			mRoleLabelOther = mBehavior.GetLabel("item_role_label_other");
			mRoleGuildNameLabelOther = mBehavior.GetLabel("item_role_guild_name_label_other");
			mDescLvLabel1_3 = mBehavior.GetLabel("level_rank_desc_lv_label_1_3");
			mDescLvLabelOther = mBehavior.GetLabel("level_rank_desc_lv_label_other");
			mLvLabel1_3 = mBehavior.GetLabel("item_lv_label_1_3");
			mLvLabelOther = mBehavior.GetLabel("item_lv_label_other");
			UIEventListener.Get(mBehavior.gameObject).onClick = OnClickItem;
			mItemRoleGuildLabel_1_3 = mBehavior.GetLabel("item_role_guild_label_1_3");
			mItemRoleGuildLabelOther = mBehavior.GetLabel("item_role_guild_label_other");
		}

		public void Init(int rankNum, JsonValue json, RankId rankId)
		{
			mRankId = rankId;
			// The story star controls are looked up only for that board, and the story_star_lv
			// case below relies on them being set first.
			if (mRankId == RankId.story_star_lv)
			{
				mStoryStarLvSpObj = mBehavior.GetCtrl("item_story_star_lv_sprite1");
				mStoryStarLvLabel = mBehavior.GetLabel("item_story_star_lv_num_label1");
				mStoryStarLvSpObj11 = mBehavior.GetCtrl("item_story_star_lv_sprite11");
				mStoryStarLvLabel11 = mBehavior.GetLabel("item_story_star_lv_num_label11");
			}
			mJson = json;

			// Guild rows skip this step, so mPlayerType keeps its earlier value, but taps on guild
			// rows never use it.
			if (mRankId != RankId.guild)
			{
				string gpId = mJson.Get("gpId").GetString();
				// A gpId starting with 'a' gives type 2 and any other gpId gives type 1. The type
				// is later passed to RankPlayerInfoController.
				mPlayerType = gpId[0] == 'a' ? 2 : 1;
			}

			if (mRankId != RankId.guild)
			{
				// A heroId of 1 shows hero object 1, and any other value shows hero object 2.
				bool firstHero = json.Get("heroId").GetInt() == 1;
				mItemHeroObj1.SetActive(firstHero);
				mItemHeroObj2.SetActive(!firstHero);
				mGuildIcon.gameObject.SetActive(false);
				mIconParent.SetActive(true);
				mView = mIconParent.GetComponent<KnapsackIconView>();
				// The eidolon board shows the eidolon's icon, and every other player board shows
				// the player's "icon" id.
				int iconId = mRankId != RankId.eidolon ? json.Get("icon").GetInt() : json.Get("eidolonId").GetInt();
				mView.Refresh(iconId, 1, true);
			}
			else
			{
				mItemHeroObj1.SetActive(false);
				mItemHeroObj2.SetActive(false);
				mIconParent.SetActive(false);
				mGuildIcon.gameObject.SetActive(true);
				// The guild logo number becomes the sprite name.
				mGuildIcon.spriteName = json.Get("logo").GetInt().ToString();
			}

			// The zero-based index becomes the shown rank. For example, index 4 gives rank 5,
			// which shows item_rank_other with "5" and no blue effect.
			mRankNum = rankNum + 1;
			mItemRankObj1.SetActive(mRankNum == 1);
			mItemRankObj2.SetActive(mRankNum == 2);
			mItemRankObj3.SetActive(mRankNum == 3);
			bool isTopThree = mRankNum >= 1 && mRankNum <= 3;
			mItemRankObjOther.SetActive(!isTopThree);
			if (!isTopThree)
			{
				mRankLabel.text = mRankNum.ToString();
				mRankLabel1.text = mRankNum.ToString();
			}
			// The blue effect appears only on the top three, and CloseItemEffect can hide it
			// later.
			mPaihangBangEffectBlue.SetActive(isTopThree);

			LanguageManager lang = LanguageManager.GetInstance();

			bool useTopRole = mRankNum <= 3;
			mItemRoleObj1_3.SetActive(useTopRole);
			mItemRoleObjOther.SetActive(!useTopRole);
			// These labels belong to whichever role block is active, so the texts below land in
			// the visible one.
			UILabel roleGuildLabel = useTopRole ? mItemRoleGuildLabel_1_3 : mItemRoleGuildLabelOther;
			UILabel roleGuildNameLabel = useTopRole ? mRoleGuildNameLabel1_3 : mRoleGuildNameLabelOther;
			UILabel roleLabel = useTopRole ? mRoleLabel1_3 : mRoleLabelOther;
			if (mRankId == RankId.guild)
			{
				roleGuildLabel.text = lang.GetText("item_role_guild_label_other");
				roleGuildNameLabel.text = json.Get("societyLordName").GetString();
				roleLabel.text = json.Get("name").ToString();
			}
			else if (mRankId == RankId.eidolon)
			{
				roleGuildLabel.text = lang.GetText("item_role_guild_label_other1");
				roleGuildNameLabel.text = json.Get("name").GetString();
				// The eidolon's name comes from its config nickname key, localized; the player's
				// name goes in the guild-name slot.
				roleLabel.text = lang.GetText(EidolonManager.GetInstance().GetEidolonConfig(json.Get("eidolonId").GetInt()).GetNickName());
			}
			else
			{
				roleGuildLabel.text = lang.GetText("item_role_guild_label_1_3");
				roleGuildNameLabel.text = json.Get("societyName").GetString();
				roleLabel.text = json.Get("name").ToString();
			}

			// Each board starts from the plain caption and value, which the story star board changes.
			mDescLvLabel1_3.gameObject.SetActive(true);
			mDescLvLabelOther.gameObject.SetActive(true);
			mLvLabel1_3.gameObject.SetActive(true);
			mLvLabelOther.gameObject.SetActive(true);
			if (mStoryStarLvSpObj != null)
			{
				mStoryStarLvSpObj.SetActive(false);
				mStoryStarLvLabel.gameObject.SetActive(false);
				mStoryStarLvSpObj11.SetActive(false);
				mStoryStarLvLabel11.gameObject.SetActive(false);
			}
			switch (mRankId)
			{
			case RankId.level:
				SetDescText(lang.GetText("level_tab_label") + ":");
				SetValueText("LV." + json.Get("level").ToString());
				break;
			case RankId.popularity:
				// The popularity board sets no caption, so both caption labels keep their previous
				// text.
				SetValueText(json.Get("popularity").ToString());
				break;
			case RankId.combatPower:
				SetDescText(lang.GetText("combatPower_tab_label_select") + ":");
				SetValueText(json.Get("battleCombat").ToString());
				// The role level label is filled only when the row prefab has one.
				if (mBehavior.GetLabel("item_role_label_level"))
				{
					mBehavior.GetLabel("item_role_label_level").text = "LV." + json.Get("level").ToString();
				}
				break;
			case RankId.arena:
				SetDescText(lang.GetText("combatPower_tab_label_select") + ":");
				SetValueText(json.Get("battleCombat").ToString());
				break;
			case RankId.eidolon:
				SetDescText(lang.GetText("combatPower_tab_label_select") + ":");
				SetValueText(json.Get("eidolonCombat").ToString());
				break;
			// The story star board hides both caption and value pairs and writes the star count
			// into both star blocks.
			case RankId.story_star_lv:
				mDescLvLabel1_3.gameObject.SetActive(false);
				mDescLvLabelOther.gameObject.SetActive(false);
				mLvLabel1_3.gameObject.SetActive(false);
				mLvLabelOther.gameObject.SetActive(false);
				mStoryStarLvSpObj.SetActive(true);
				mStoryStarLvLabel.gameObject.SetActive(true);
				mStoryStarLvLabel.text = mJson.Get("value").GetInt().ToString();
				mStoryStarLvSpObj11.SetActive(true);
				mStoryStarLvLabel11.gameObject.SetActive(true);
				mStoryStarLvLabel11.text = mJson.Get("value").GetInt().ToString();
				break;
			case RankId.guild:
				SetDescText(lang.GetText("level_tab_label") + ":");
				SetValueText(json.Get("level").GetString());
				break;
			}
		}

		/// <summary>
		/// Writes both blocks so the text is right whichever block is active.
		/// </summary>
		private void SetDescText(string text)
		{
			mDescLvLabel1_3.text = text;
			mDescLvLabelOther.text = text;
		}

		private void SetValueText(string text)
		{
			mLvLabel1_3.text = text;
			mLvLabelOther.text = text;
		}

		public void OnClickItem(GameObject go)
		{
			if (mRankId != RankId.guild)
			{
				GetInfo();
			}
			else
			{
				RankGuildInfoController.Create(mJson);
			}
		}

		private void GetInfo()
		{
			SocketNetCommand command = new SocketNetCommand(20011, OnGetInfoSuccess);
			// The request names the tapped player by gpId and asks for its "attackTeam", and
			// OnGetInfoSuccess runs with the reply.
			command.AddField("targetGpId", mJson.Get("gpId").GetString());
			command.AddField("teamKey", "attackTeam");
			SocketManager.GetInstance().Send(command);
		}

		private void OnGetInfoSuccess(JsonValue jsonData)
		{
			// The popup gets the row JSON, the server reply and the player type from Init.
			RankPlayerInfoController.Create(mJson, jsonData, mPlayerType);
		}

		public void CloseItemEffect()
		{
			// Lets RankController switch off this row's top-three effect.
			mPaihangBangEffectBlue.SetActive(false);
		}
	}
}
