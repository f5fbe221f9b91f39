/*
 * Popup showing one guild's details from a leaderboard row. Create instantiates the panel by name
 * from the asset bundle and takes its controller, whose constructor refreshes the five localized
 * captions. Init then copies the logo, level, name, combat power, members as "current/max", leader
 * name and description from the JSON.
 */
using UnityEngine;

namespace Base
{
	public class RankGuildInfoController
	{
		private const string GUI_PATH = "RankGuildInfoPanel";

		private LSharpBehavior mBehavior;

		private UILabel mLvLabel;
		private UILabel mNameLabel;
		private UILabel mBcNumLabel;
		private UILabel mGuildNumLabel;
		private UILabel mSocietyLordNameLabel;
		private UILabel mDesLabel;
		private BJLanguageTextPair[] mTexts;

		private UISprite mLogo;

		public RankGuildInfoController(LSharpBehavior behavior)
		{
			mBehavior = behavior;

			mLogo = mBehavior.GetSprite("logo");
			mLvLabel = mBehavior.GetLabel("lv_label");
			mNameLabel = mBehavior.GetLabel("name_label");
			mBcNumLabel = mBehavior.GetLabel("bc_num_label");
			mGuildNumLabel = mBehavior.GetLabel("guild_num_label");
			mSocietyLordNameLabel = mBehavior.GetLabel("societyLordNameLabel");
			mDesLabel = mBehavior.GetLabel("des_label");

			mTexts = new BJLanguageTextPair[5];
			mTexts[0] = mBehavior.GetTextPair("des_title_label");
			mTexts[1] = mBehavior.GetTextPair("bc_label");
			mTexts[2] = mBehavior.GetTextPair("societyLordLabel");
			mTexts[3] = mBehavior.GetTextPair("rank_guild_info_title_label");
			mTexts[4] = mBehavior.GetTextPair("guild_num_text_label");
			foreach(BJLanguageTextPair t in mTexts)
			{
				t.Refresh();
			}
		}

		public static RankGuildInfoController Create(JsonValue json)
		{
			GameObject obj = AssetBundleLoad.Instance.CreateGameObject(GUI_PATH);
			RankGuildInfoController ctrl = BaseBehavior.GetControllerObj<RankGuildInfoController>(obj);
			ctrl.Init(json);
			return ctrl;
		}

		private void Init(JsonValue json)
		{
			// The logo value's text is used directly as the sprite name.
			mLogo.spriteName = json.Get("logo").ToString();
			mLvLabel.text = "Lv."+json.Get("level").GetString();
			mNameLabel.text = json.Get("name").ToString();
			mBcNumLabel.text = json.Get("battleCombat").ToString();
			// The member count is shown as current over maximum, for example "18/30".
			mGuildNumLabel.text = json.Get("memberNum").ToString() + "/" + json.Get("maxMemberNum").ToString();
			mSocietyLordNameLabel.text = json.Get("societyLordName").ToString();
			// Literal backslash-n pairs in the description become real line breaks, so "a\nb"
			// shows on two lines.
			mDesLabel.text =  json.Get("des").ToString().Replace("\\n", "\n");
		}

	}
}
