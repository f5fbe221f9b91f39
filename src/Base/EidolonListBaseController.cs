/*
 * The list of the player's companions to send to guard one building. Create(unitId) opens it: a row
 * for each companion (DispatchEidolonListItemController, from the row prefab of the building's kind,
 * named by its prefix: shrine_, gold_ or Macrotia_eidolon_list_item), how many are dispatched here
 * against the most that the player's VIP level allows (GlobalConfig "dispatchVipOpenList", the most
 * for each VIP level), and the detail of a companion that guards another building.
 */
namespace Base
{
	using UnityEngine;

	public class EidolonListBaseController
	{
		private const string PANEL_PATH = "EidolonDispatchList";
		private const string VIP_OPEN_LIST = "dispatchVipOpenList";

		public UIGrid grid;
		private LSharpBehavior behavior_;
		private UILabel dispatchNumLabel_;
		private DispatchEidolonDetail detail_;
		private int realEidolonNum_;
		private int dispatchNum_;

		public EidolonListBaseController(LSharpBehavior behavior)
		{
			behavior_ = behavior;
			grid = behavior.GetGrid("dispatch_eidolon_grid");
			dispatchNumLabel_ = behavior.GetLabel("dispatch_num_label");
		}

		public static EidolonListBaseController Create(string unitId)
		{
			UnitViewManager.GetInstance().SetCurUnit(unitId);
			GameObject go = AssetBundleLoad.Instance.CreateGameObject(PANEL_PATH);
			EidolonListBaseController list = BaseBehavior.GetControllerObj<EidolonListBaseController>(go);
			list.Init(GetPrefix(UnitManager.GetInstance().GetUnitInfo(unitId).GetUnitType()));
			return list;
		}

		private static string GetPrefix(string unitType)
		{
			switch (unitType)
			{
			case "86108":
				return DispatchEidolonManager.GetInstance().GetPreShrine();
			case "86106":
				return DispatchEidolonManager.GetInstance().GetPreMacrotia();
			default:
				return DispatchEidolonManager.GetInstance().GetPreGold();
			}
		}

		private void Init(string prefix)
		{
			GameObject row = AssetBundleLoad.Instance.LoadObject<GameObject>(prefix + "eidolon_list_item", ".prefab");
			foreach (int eidolonId in EidolonManager.GetInstance().GetEidolonInfoMap().Keys)
			{
				DispatchEidolonListItemController.Create(grid.gameObject, row, eidolonId, this, prefix);
			}
			grid.Reposition();
			behavior_.GetCtrl("dispatch_no_eidolon_tip").SetActive(realEidolonNum_ == 0);
			RefreshDispatchNumText();
		}

		/// <summary>
		/// Counts a row that shows a companion.
		/// </summary>
		public void RefreshRealEidolonNum()
		{
			realEidolonNum_++;
		}

		/// <summary>
		/// Opens the detail of the companion, or points the open one at it; its confirm runs callback.
		/// </summary>
		public void OnShowDispatchDetail(int eidolonId, SystemDelegate.VoidDelegate callback)
		{
			if (detail_ == null)
			{
				detail_ = DispatchEidolonDetail.Create(behavior_.GetCtrl("dispatch_detail_parent"));
				detail_.PlayTweenAnim(behavior_.GetCtrl("dispatch_detail_start"), behavior_.GetCtrl("dispatch_detail_parent"));
			}
			detail_.RefreshInfo(eidolonId);
			detail_.SetCallBack(callback);
		}

		public void OnCloseDispatchDetail()
		{
			if (detail_ != null)
			{
				detail_.OnClose();
				detail_ = null;
			}
		}

		public int GetMaxDispatch()
		{
			JsonValue most = DispatchEidolonManager.GetInstance().GetVipOpenList(VIP_OPEN_LIST);
			return most.Get(Mathf.Min(PlayerInfo.GetInstance().GetVipLevel(), most.GetLength() - 1)).GetInt();
		}

		public int GetDispatchNum()
		{
			return dispatchNum_;
		}

		public void AddDispatchNum()
		{
			dispatchNum_++;
		}

		public void CutDispatchNum()
		{
			dispatchNum_--;
		}

		public void RefreshDispatchNumText()
		{
			dispatchNumLabel_.text = string.Format(LanguageManager.GetInstance().GetText("eidolon_dispatch_num"), dispatchNum_, GetMaxDispatch());
		}
	}
}
