/*
 * Fills the panel describing one dispatched companion: its name, icon, the building it guards and
 * what it earns there. Create loads the prefab and obtains the controller. RefreshInfo must run
 * before any Refresh or gain method, because it creates the DispatchEidolonDetailBLL those methods
 * read. The confirm button only runs the callback given to SetCallBack, leaving the action itself
 * to the caller.
 */
namespace Base
{
	using UnityEngine;
	
	public class DispatchEidolonDetail
	{
		/// <summary>
		/// Asset name of the panel prefab that Create loads.
		/// </summary>
		private const string DISPATCH_DETAIL_PATH = "eidolon_disdetail_obj";
		
		public UILabel eidolonName;
		public UISprite eidolonIcon;
		public UILabel eidolonStarLab;
		public UILabel eidolonLvLab;
		public UILabel eidolonAddressLab;
		public GameObject confirmBtn;
		
		public UILabel gainDetailPR;
		public UILabel gainDetailVal;
		public BJLanguageTextPair[] texts = new BJLanguageTextPair[3];
		public UISprite border;
		
		private TweenTransform mTween;
		private KnapsackIconView mIconView;
		private LSharpBehavior mBehavior;
		private DispatchEidolonDetailBLL mBLL;
		private SystemDelegate.VoidDelegate mCallBack;
		
		public DispatchEidolonDetail(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			InitModel();
			ListenerEvent();
		}
		
		private void InitModel()
		{
			eidolonName = mBehavior.GetLabel("eidolon_title_lab");
			eidolonIcon = mBehavior.GetSprite("eidolon_icon");
			eidolonAddressLab = mBehavior.GetLabel("dispatch_dressVal");
			confirmBtn = mBehavior.GetCtrl("cancel_dispatch");
			gainDetailPR = mBehavior.GetLabel("gain_desc");
			gainDetailVal = mBehavior.GetLabel("gain_val");
			border = mBehavior.GetSprite("eidolon_photo_bg");
		}
		
		private void ListenerEvent()
		{
			UIEventListener.Get(confirmBtn).onClick = OnConfirm;
		}
		
		public static DispatchEidolonDetail Create(GameObject parent)
		{
			GameObject detailObj = AssetBundleLoad.Instance.CreateGameObject(DISPATCH_DETAIL_PATH);
			// Places the new panel under parent with an identity local transform.
			NGUIUtility.SetParentToIdentity(detailObj, parent);
			return BaseBehavior.GetControllerObj<DispatchEidolonDetail>(detailObj);
		}
		
		public void RefreshInfo(int eidolonId)
		{
			// A new BLL on every call, so the panel always reflects the id just passed in.
			mBLL = new DispatchEidolonDetailBLL();
			mBLL.RefreshData(eidolonId);
			RefreshText();
			RefreshPhoto();
			RefreshGainDetail();
		}
		
		/// <summary>
		/// Adds the tween component only if it is missing, then moves the panel from startPos to
		/// endPos over 0.2 seconds.
		/// </summary>
		public void PlayTweenAnim(GameObject startPos, GameObject endPos)
		{
			mTween = BJUtility.AddComponentIfNull<TweenTransform>(mBehavior.gameObject);
			mTween.from = startPos.transform;
			mTween.to = endPos.transform;
			mTween.duration = 0.2f;
			mTween.PlayForward();
		}
		
		public void SetCallBack(SystemDelegate.VoidDelegate callback)
		{
			mCallBack = callback;
		}
		
		/// <summary>
		/// Does nothing when no callback has been set.
		/// </summary>
		public void OnConfirm(GameObject go)
		{
			if (mCallBack != null)
			{
				mCallBack();	
			}
		}
		
		public void OnClose()
		{
			if (mBehavior.gameObject != null)
			{
				// DestroyImmediate removes the panel at once instead of at the end of the frame.
				GameObject.DestroyImmediate(mBehavior.gameObject);
			}
		}
		
		public void RefreshText()
		{
			eidolonName.text = mBLL.GetEidolonName();
			eidolonAddressLab.text = mBLL.GetEidolonAddress();
		}
		
		public void RefreshPhoto()
		{
			// The icon view is created on the first call and reused afterwards, only being pointed
			// at the current companion.
			if (mIconView == null)
			{
				mIconView = KnapsackManager.GetInstance().CreateIconBgView(mBLL.GetEidolonId(), eidolonIcon.transform.parent.gameObject, false, false);
				mIconView.RefreshSize(eidolonIcon.width, eidolonIcon.height);
			}
			mIconView.iconBg_ = border;
			mIconView.Refresh(mBLL.GetEidolonId(), false);
			mIconView.SetDepth(eidolonIcon.depth);
		}
		
		public void RefreshGainDetail()
		{
			// At most one of the three unit types fills the gain labels; any other type leaves the
			// labels as they were.
			if (mBLL.GetDispatchUnitType() == "86104")
			{
				GoldGainDetail();
			}
			if (mBLL.GetDispatchUnitType() == "86108")
			{
				ShrineGainDetail();
			}
			if (mBLL.GetDispatchUnitType() == "86106")
			{
				MacrotiaGainDetail();
			}
		}
		
		public void GoldGainDetail()
		{
			gainDetailPR.text = LanguageManager.GetInstance().GetText("gold_gain_rate");
			gainDetailVal.text = string.Format(LanguageManager.GetInstance().GetText("gold_cur_get_vate_value_label"), mBLL.GetUnitInfo().GetExtraJson().Get("rate").GetInt());
		}
		
		public void ShrineGainDetail()
		{
			gainDetailPR.text = LanguageManager.GetInstance().GetText("shrine_get_exp_text");
			// The shrine figure is one config value shared by every companion, not read from the
			// unit.
			gainDetailVal.text = DispatchEidolonManager.GetInstance().GetShrineEveryUnitsExp().ToString();
		}
		
		public void MacrotiaGainDetail()
		{
			gainDetailPR.text = LanguageManager.GetInstance().GetText("Macrotia_cur_get_vate_label");
			// The rate is divided using integer division, so any remainder is dropped before
			// formatting.
			gainDetailVal.text = string.Format(LanguageManager.GetInstance().GetText("Macrotia_cur_get_vate_value_label"), mBLL.GetUnitInfo().GetExtraJson().Get("rate").GetInt() / IntegerDefine.TEN_THOUSAND);
		}
	}
}
