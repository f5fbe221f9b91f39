/*
 * The arena's challenge screen (the ArenaEmbattlePanel prefab), opened from the arena screen
 * against one opponent: Create loads it, the target's gpId and rank are set, and Init shows it.
 */
using UnityEngine;

namespace Base
{
	public class ArenaEmbattleController
	{
		private const string GUI_PATH = "ArenaEmbattlePanel";
		private LSharpBehavior mBehavior;
		private ArenaController arenaC_;
		private string targetGpId_;
		private string targetRank_;
		private UILabel targetRankLabel_;

		public ArenaEmbattleController(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			targetRankLabel_ = mBehavior.GetLabel("arena_embattle_targetrank_label");
		}

		public static ArenaEmbattleController Create(ArenaController arenaC)
		{
			GameObject go = AssetBundleLoad.Instance.CreateGameObject(GUI_PATH);
			ArenaEmbattleController controller = BaseBehavior.GetControllerObj<ArenaEmbattleController>(go);
			controller.arenaC_ = arenaC;
			return controller;
		}

		public void SetTargetGpId(string gpId)
		{
			targetGpId_ = gpId;
		}

		public void SetTargetRank(string rank)
		{
			targetRank_ = rank;
		}

		public void Init()
		{
			targetRankLabel_.text = targetRank_;
		}
	}
}
