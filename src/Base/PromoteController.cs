/*
 * The promote screen (PromotePanel): its list of the hero and each of the player's eidolons
 * (PromoteItemController entries from the PromoteItem prefab), and its choice: whose model and texts
 * it shows, the hero's at first. A tap on an entry of its list makes that choice, and the selected
 * background follows it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Base
{
	public class PromoteController
	{
		private const string PANEL_PATH = "PromotePanel";
		private const string ITEM_PATH = "PromoteItem";

		private LSharpBehavior behavior_;
		private int curEidolonId_;
		private Dictionary<int, GameObject> items_ = new Dictionary<int, GameObject>();

		public PromoteController(LSharpBehavior behavior)
		{
			behavior_ = behavior;
		}

		public static PromoteController Create()
		{
			GameObject go = AssetBundleLoad.Instance.CreateGameObject(PANEL_PATH);
			PromoteController promote = BaseBehavior.GetControllerObj<PromoteController>(go);
			promote.OnPlayerInit(null);
			HeroInfo hero = HeroManager.GetInstance().GetHeroInfo();
			promote.AddItem(hero.GetCharactorId()).InitH(hero, promote);
			foreach (EidolonInfo info in EidolonManager.GetInstance().GetEidolonInfoMap().Values)
			{
				promote.AddItem(info.GetEidolonID()).InitE(info, promote);
			}
			promote.behavior_.GetGrid("promote_item_grid").Reposition();
			return promote;
		}

		private PromoteItemController AddItem(int id)
		{
			GameObject item = NGUITools.AddChild(behavior_.GetCtrl("promote_item_grid"),
				AssetBundleLoad.Instance.LoadObject<GameObject>(ITEM_PATH, ".prefab"));
			items_[id] = item;
			return BaseBehavior.GetControllerObj<PromoteItemController>(item);
		}

		public int GetCurEidolonId()
		{
			return curEidolonId_;
		}

		public void OnPlayerInit(GameObject go)
		{
			Choose(HeroManager.GetInstance().GetHeroInfo().GetCharactorId());
		}

		public void RefreshEidolonModleText(EidolonInfo info)
		{
			Choose(info.GetEidolonID());
		}

		private void Choose(int id)
		{
			curEidolonId_ = id;
			foreach (KeyValuePair<int, GameObject> item in items_)
			{
				FindObjBJUtility.FindChild(item.Value, "eidolon_list_item_bg_selected").SetActive(item.Key == id);
			}
		}
	}
}
