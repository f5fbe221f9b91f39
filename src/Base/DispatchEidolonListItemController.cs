/*
 * Drives one row in the list used to choose which companions guard a building. Create clones the
 * row prefab, and Init binds its widgets by a name prefix. JudgeState then puts the companion in
 * one of three states: normal (free), dispatched (assigned to the current building) or busy
 * (guarding another building). Clicks toggle normal and dispatched within the controller's
 * dispatch limit. A busy row opens the detail panel, whose confirm recalls the companion through a
 * socket request. Row names are rewritten to encode state, level gap and star gap for ordering.
 */
namespace Base
{
	using UnityEngine;
	using System.Collections.Generic;
	
	public class DispatchEidolonListItemController
	{

		private const string PLAYER_ICON_GRAY = "player_icons_gray_atlas";
		private const string PLAYER_ICON = "player_icons_atlas";
		
		public UISlider listSlider_;
		private GameObject iconParent_;
		private int eidolonId_;
		private EidolonInfo eidolonInfo_;
		public UISprite busyicon_;
		public GameObject listToggle_;
		public UILabel itemStarLabel_;
		public UILabel eidolonLevel_;
		
		public GameObject eidolonBusySprite_;
		
		public GameObject levelMax_;
		public UIWidget notMaxFore_;
		public UIWidget maxFore_;
		public GameObject itemIcon_;
		
		public GameObject childObj_;
		
		private bool shrineLevelMax_;
		
		private KnapsackIconView view_;
		private BaseEidolonState state_;
		private EidolonListBaseController controller_;
		
		private LSharpBehavior behavior_;
		
		private Dictionary<int, EidolonInfo> eidolonList;

		public DispatchEidolonListItemController(LSharpBehavior behavior)
		{
			behavior_ = behavior;
			InitStart();
		}
		
		public void InitStart()
		{
			
		}
		
		public static DispatchEidolonListItemController Create(GameObject parent, GameObject preObj, int eidolonId, EidolonListBaseController controller, string prefix)
		{
			GameObject obj = NGUITools.AddChild(parent, preObj);
			obj.SetActive(true);
			DispatchEidolonListItemController itemObj = BaseBehavior.GetControllerObj<DispatchEidolonListItemController>(obj);
			itemObj.Init(eidolonId, controller, prefix);
			return itemObj;
		}
		
		public void Init(int eidolonId, EidolonListBaseController controller, string prefix)
		{
			// The prefix, such as the shrine, gold or Macrotia ones from
			// DispatchEidolonManager, that selects that building's copy of each widget.
			iconParent_ = behavior_.GetCtrl(prefix + "eidolon_list_icon_parent");
			busyicon_ = behavior_.GetSprite(prefix + "eidolon_busy_icon_sprite");
			listToggle_ = behavior_.GetCtrl(prefix + "eidolon_list_toggle_sprite");
			itemStarLabel_ = behavior_.GetLabel(prefix + "eidolon_list_star_label");
			eidolonLevel_ = behavior_.GetLabel(prefix + "eidolon_list_level_label");
			
			eidolonBusySprite_ = behavior_.GetCtrl(prefix + "eidolon_busy_sprite");
			
			itemIcon_ = behavior_.GetCtrl(prefix + "eidolon_list_icon_sprite");
			
			childObj_ = behavior_.GetCtrl(prefix + "eidolon_list_item_child_obj");
			
			eidolonList = EidolonManager.GetInstance().GetEidolonInfoMap();
			// An id with no matching companion leaves a placeholder row: it is renamed "empty"
			// plus the id, its content is destroyed and no click handler is attached.
			if (!eidolonList.ContainsKey(eidolonId))
			{
				behavior_.gameObject.name = "empty" + eidolonId;
				Object.Destroy(childObj_);
				return;
			}
			
			controller.RefreshRealEidolonNum();
			
			eidolonInfo_ = EidolonManager.GetInstance().GetEidolonInfoMapByEidolonID(eidolonId);
			UIEventListener.Get(behavior_.gameObject).onClick = OnDispatch;
			itemStarLabel_.text = BJUtility.CreateQualityStarMini(eidolonInfo_.GetStar());
			eidolonId_ = eidolonInfo_.GetEidolonID();
			eidolonLevel_.text = eidolonInfo_.GetLevel().ToString();
			controller_ = controller;
			view_ = iconParent_.GetComponent<KnapsackIconView>();
			view_.Refresh(eidolonInfo_.GetEidolonID(), false);
			JudgeState();
			
			// Shrine rows also get an experience slider. InitShrineText runs after JudgeState
			// because it reads state_.
			if (prefix == DispatchEidolonManager.GetInstance().GetPreShrine())
			{
				InitShrineText();
			}
		}
		
		public void OnDispatch(GameObject go)
		{
			// Rows flagged at the shrine level cap ignore clicks.
			if (GetIsLvMax())
			{
				return;
			}
			
			if (state_ == BaseEidolonState.busy)
			{
				// For a busy row, the decision is left to the detail panel, which receives
				// CancelDispatch as the action for its confirm.
				if (controller_.grid.gameObject == null)
				{
					return;
				}
				controller_.OnShowDispatchDetail(eidolonId_, CancelDispatch);
				return;
			}
			
			if (state_ == BaseEidolonState.normal)
			{
				// Selection stops once the dispatch count equals the maximum; deselecting is
				// always allowed.
				if (controller_.GetMaxDispatch() == controller_.GetDispatchNum())
				{
					return;
				}
				state_ = BaseEidolonState.dispatched;
				controller_.AddDispatchNum();
				listToggle_.SetActive(true);
				controller_.OnCloseDispatchDetail();
			}
			else
			{
				state_ = BaseEidolonState.normal;
				controller_.CutDispatchNum();
	            // RefreshState(normal) does not hide the toggle, so it is hidden here.
	            listToggle_.SetActive(false);
				controller_.OnCloseDispatchDetail();
			}
			controller_.RefreshDispatchNumText();
			RefreshState(state_);
		}
		
		public void CancelDispatch()
		{
			// Asks the server to recall this companion; SuccessCancel handles the reply.
			SocketNetCommand cancelCommand = new SocketNetCommand(21114, SuccessCancel);
			cancelCommand.AddField("eidolonId", eidolonId_);
			SocketManager.GetInstance().Send(cancelCommand);
		}
		
		public void SuccessCancel(JsonValue json)
		{
			EidolonInfo eidolonInfo = new EidolonInfo();
			eidolonInfo.Init(json.Get("eidolon"));
			EidolonManager.GetInstance().ChangeEidolonInfo(eidolonInfo);
			// The unit id is read from eidolonInfo_ before that field is replaced, so it names the
			// building the companion was guarding. That unit then receives the updated extra data
			// from the reply.
			string unitId = eidolonInfo_.GetGuardBuildingId();
			UnitController unitController = UnitViewManager.GetInstance().GetUnitControllerById(unitId);
			unitController.SetUnitExtraInfo(json.Get("extra"));
			eidolonInfo_ = eidolonInfo;
			controller_.OnCloseDispatchDetail();
			view_.RefreshAtlas(eidolonId_, GetAtlas(true));
			JudgeState();
		}
		
		/// <summary>
		/// An empty guard id means normal (free). A match with the current unit means dispatched
		/// here, which also adds to the controller's dispatch count. Anything else means busy. The
		/// names "a", "b" and "c" place dispatched rows first, free rows next and busy rows last
		/// when sorted by name.
		/// </summary>
		public void JudgeState()
		{
			string guardBuildingId = eidolonInfo_.GetGuardBuildingId();
			if (guardBuildingId == string.Empty)
			{
				RefreshState(BaseEidolonState.normal);
				behavior_.gameObject.name = "b";
			}
			else if (guardBuildingId == DispatchEidolonManager.GetInstance().GetCurUnitId())
			{
				RefreshState(BaseEidolonState.dispatched);
				controller_.AddDispatchNum();
				behavior_.gameObject.name = "a";
			}
			else
			{
				RefreshState(BaseEidolonState.busy);
				behavior_.gameObject.name = "c";
			}
			ReNameToSort();
		}
		
		public void RefreshState(BaseEidolonState state)
		{
			state_ = state;
			switch(state)
			{
			case BaseEidolonState.normal:
				busyicon_.gameObject.SetActive(false);
				break;
			case BaseEidolonState.busy:
				// A busy companion whose unit is unknown to UnitManager is shown as free, and
				// state_ becomes normal.
				if (UnitManager.GetInstance().GetUnitInfo(eidolonInfo_.GetGuardBuildingId()) != null)
				{
					busyicon_.gameObject.SetActive(true);
					view_.RefreshAtlas(eidolonId_, GetAtlas(false));
				}
				else
				{
					busyicon_.gameObject.SetActive(false);
					state_ = BaseEidolonState.normal;
				}
				break;
			case BaseEidolonState.dispatched:
				listToggle_.SetActive(true);
				busyicon_.gameObject.SetActive(false);
				break;
			}
		}
		
		/// <summary>
		/// Appends the gap to the maximum level, padded to two digits so that gaps from 0 to 99
		/// compare correctly as text, then appends the star gap. Example: max level 60, level 55,
		/// max star 5 and star 3 give "05" then "2", so a dispatched row becomes "a052".
		/// </summary>
		public void ReNameToSort()
		{
			if ((GlobalConfig.GetInstance().GetEidolonMaxLevel() - eidolonInfo_.GetLevel()) < 10)
			{
				behavior_.gameObject.name += "0"
					+ (GlobalConfig.GetInstance().GetEidolonMaxLevel() - eidolonInfo_.GetLevel());
			}
			else
			{
				behavior_.gameObject.name += (GlobalConfig.GetInstance().GetEidolonMaxLevel() - eidolonInfo_.GetLevel());
			}
			behavior_.gameObject.name += (GlobalConfig.GetInstance().GetEidolonMaxStar() - eidolonInfo_.GetStar());
		}
		
		public BaseEidolonState GetState()
		{
			return state_;
		}
		
		public bool GetIsLvMax()
		{
			return shrineLevelMax_;
		}
		
		private void InitShrineText()
		{
			listSlider_ = behavior_.GetCtrl("shrine_eidolon_list_slider").GetComponent<UISlider>();
			
			levelMax_ = behavior_.GetCtrl("shrine_eidolon_level_max");
			
			notMaxFore_ = behavior_.GetWidget("shrine_advanceFore_sprite");
			maxFore_ = behavior_.GetWidget("shrine_silder_max_fore");
			
			// A companion at its level cap with experience of at least 0.99 counts as maxed. If it
			// is not busy, the max badge shows and the icon switches to the atlas from
			// GetAtlas(false); if it is busy, only the slider switches to the full foreground.
			if (EidolonManager.GetInstance().IsLimitMaxLv(eidolonInfo_) && state_ != BaseEidolonState.busy && EidolonManager.GetInstance().GetCurrentEidolonExpPercent(eidolonInfo_.GetEidolonID()) >= 0.99f)
			{
				shrineLevelMax_ = true;
				levelMax_.SetActive(true);

				NGUIUtility.SetAtlas(GetAtlas(false),
				                                    itemIcon_.transform, 
				                                    eidolonId_.ToString());
			}
			else if (EidolonManager.GetInstance().IsLimitMaxLv(eidolonInfo_) && EidolonManager.GetInstance().GetCurrentEidolonExpPercent(eidolonInfo_.GetEidolonID()) >= 0.99f)
			{
				shrineLevelMax_ = true;
				listSlider_.foregroundWidget = maxFore_;
				maxFore_.gameObject.SetActive(true);
				notMaxFore_.gameObject.SetActive(false);
			}
			else
			{
				listSlider_.foregroundWidget = notMaxFore_;
				notMaxFore_.gameObject.SetActive(true);
				maxFore_.gameObject.SetActive(false);
			}
			listSlider_.value = EidolonManager.GetInstance().GetCurrentEidolonExpPercent(eidolonId_);
		}
		
		public void SetCurrentItemTrue(bool isCurrent)
		{
			listToggle_.SetActive(isCurrent);
		}
		
		/// <summary>
		/// true yields player_icons_atlas and false yields player_icons_gray_atlas. Busy rows pass
		/// false, and SuccessCancel passes true after a recall.
		/// </summary>
		public string GetAtlas(bool isGray)
		{
			return isGray ? PLAYER_ICON : PLAYER_ICON_GRAY;
		}
	}
}
