/*
 * The arena's main screen (the ArenaPanel prefab): the player's own model slot, then for each
 * opponent of the login reply's arena part (ArenaManager.GetOpponents) a card and a model slot. The
 * slots are named arena_model_slot<n> (0 the player's own), and a tap on one runs its OnClickModel.
 */
using UnityEngine;

namespace Base
{
	public class ArenaController
	{
		private const string GUI_PATH = "ArenaPanel";
		private const string MODEL_ITEM_PATH = "ArenaModelItem";
		private const string OPPONENT_ITEM_PATH = "ArenaOpponentItem";
		private LSharpBehavior mBehavior;
		private UIGrid mModelGrid;
		private UIGrid mOpponentGrid;

		public ArenaController(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			mModelGrid = mBehavior.GetGrid("arena_model_grid");
			mOpponentGrid = mBehavior.GetGrid("arena_opponent_grid");
		}

		public static ArenaController Create()
		{
			GameObject go = AssetBundleLoad.Instance.CreateGameObject(GUI_PATH);
			ArenaController controller = BaseBehavior.GetControllerObj<ArenaController>(go);
			controller.Init();
			return controller;
		}

		private void Init()
		{
			AddModel(null, 0);
			GameObject preItem = AssetBundleLoad.Instance.LoadObject<GameObject>(OPPONENT_ITEM_PATH, ".prefab");
			JsonValue opponents = ArenaManager.GetInstance().GetOpponents();
			for (int i = 0; i < opponents.GetLength(); i++)
			{
				ArenaOpponentItemController.Create(preItem, mOpponentGrid.gameObject, this).SetOpponetInfo(opponents.Get(i));
				AddModel(opponents.Get(i), i + 1);
			}
			mModelGrid.Reposition();
			mOpponentGrid.Reposition();
		}

		/// <summary>A model slot for the opponent (null: the player), loading its model.</summary>
		private void AddModel(JsonValue opponentInfo, int index)
		{
			GameObject go = NGUITools.AddChild(mModelGrid.gameObject, AssetBundleLoad.Instance.LoadObject<GameObject>(MODEL_ITEM_PATH, ".prefab"));
			go.name = "arena_model_slot" + index;
			ArenaModelController model = BaseBehavior.GetControllerObj<ArenaModelController>(go);
			model.Init(this, opponentInfo);
			mBehavior.StartCoroutine(model.SetDragonModel());
			UIEventListener.Get(go).onClick = delegate { model.OnClickModel(); };
		}
	}
}
