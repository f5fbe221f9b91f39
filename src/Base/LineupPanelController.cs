/*
 * The lineup screen: a slot (LineupEidolonItemController) for each place of the attack team, where
 * an id of 0 is an empty place, and the name of the companion the player picked in a slot. isResume
 * says whether the screen comes back as it was when the player returns to it; a slot clears it when
 * it sends the player to the hand-book.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Base
{
	public class LineupPanelController
	{
		private const string PANEL_PATH = "LineupPanel";

		public bool isResume = true;
		private LSharpBehavior behavior_;
		private UILabel nameLabel_;

		public LineupPanelController(LSharpBehavior behavior)
		{
			behavior_ = behavior;
			nameLabel_ = behavior.GetLabel("lineup_eidolon_name");
		}

		public static LineupPanelController Create()
		{
			GameObject go = AssetBundleLoad.Instance.CreateGameObject(PANEL_PATH);
			LineupPanelController lineup = BaseBehavior.GetControllerObj<LineupPanelController>(go);
			UIGrid grid = lineup.behavior_.GetGrid("lineup_slot_grid");
			GameObject slot = lineup.behavior_.GetCtrl("lineup_eidolon_item");
			List<int> team = EmbattleManager.GetInstance().GetEmbattleInfo().GetAttackTeam();
			for (int i = 0; i < team.Count; i++)
			{
				LineupEidolonItemController.Create(grid.gameObject, slot, team[i], lineup).name = "lineup_slot" + i;
			}
			grid.Reposition();
			return lineup;
		}

		/// <summary>
		/// Shows the companion of that id as the one picked.
		/// </summary>
		public void RefreshId(int eidolonId)
		{
			nameLabel_.text = KnapsackManager.GetInstance().GetItemName(eidolonId);
		}
	}
}
