/*
 * Popup of one player from a leaderboard row: name, level and guild from the row, and the
 * player's attack team from the server's reply to cmd 20011 ({attackTeam:[eidolon ids]}), one
 * icon each (the prefab's close_btn ends the panel). type is 1 for a player, 2 for one whose
 * gpId starts with 'a'; both show alike.
 */
using UnityEngine;

namespace Base
{
	public class RankPlayerInfoController
	{
		private const string GUI_PATH = "RankPlayerInfoPanel";
		private LSharpBehavior mBehavior;

		public RankPlayerInfoController(LSharpBehavior behavior)
		{
			mBehavior = behavior;
		}

		public static RankPlayerInfoController Create(JsonValue row, JsonValue reply, int type)
		{
			GameObject obj = AssetBundleLoad.Instance.CreateGameObject(GUI_PATH);
			RankPlayerInfoController ctrl = BaseBehavior.GetControllerObj<RankPlayerInfoController>(obj);
			ctrl.Init(row, reply);
			return ctrl;
		}

		private void Init(JsonValue row, JsonValue reply)
		{
			mBehavior.GetLabel("name_label").text = row.Get("name").ToString();
			mBehavior.GetLabel("lv_label").text = "LV." + row.Get("level").ToString();
			mBehavior.GetLabel("guild_label").text = row.Get("societyName").ToString();
			GameObject grid = mBehavior.GetCtrl("team_grid");
			JsonValue team = reply.Get("attackTeam");
			for (int i = 0; i < team.GetLength(); i++)
			{
				KnapsackManager.GetInstance().CreateIconBgView(team.Get(i).GetInt(), grid, true, false);
			}
			grid.GetComponent<UIGrid>().Reposition();
		}
	}
}
