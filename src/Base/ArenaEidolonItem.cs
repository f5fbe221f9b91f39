/*
 * One eidolon slot of a player's arena defence team (ArenaRankInfoDetail): Create clones the
 * template under the grid; InitTarget shows the eidolon's icon and its level from enemyInfo, the
 * team's eidolons by id: {"<eidolonId>":{level, runeLv}}.
 */
using UnityEngine;

namespace Base
{
	public class ArenaEidolonItem
	{
		private LSharpBehavior mBehavior;
		private KnapsackIconView icon_;
		private UILabel level_;

		public ArenaEidolonItem(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			icon_ = mBehavior.GetCtrl("arena_eidolonitem_icon").GetComponent<KnapsackIconView>();
			level_ = mBehavior.GetLabel("arena_eidolonitem_level_label");
		}

		public static ArenaEidolonItem Create(GameObject preItem, GameObject parent)
		{
			GameObject go = NGUITools.AddChild(parent, preItem);
			go.SetActive(true);
			return BaseBehavior.GetControllerObj<ArenaEidolonItem>(go);
		}

		public void InitTarget(int eidolonId, JsonValue enemyInfo)
		{
			JsonValue info = enemyInfo.Get(eidolonId.ToString());
			icon_.Refresh(eidolonId, info.Get("runeLv").GetInt(), false);
			level_.text = info.Get("level").ToString();
		}
	}
}
