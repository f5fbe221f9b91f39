/*
 * Drives one entry of the upgrade list. InitE fills the entry from an EidolonInfo, or shows an
 * empty placeholder when it gets null, and InitH fills it from the main hero. Both init paths mark
 * the entry selected when its id matches the PromoteController's current id, cache the label and
 * icon controls, subscribe SetTip to the "eidolon_is_can_promote" notification, and call InitItem
 * to draw level, stars and icon. SetTip later redraws the red dot and labels only for the entry
 * whose id matches the broadcast. OnDestroy drops that subscription, and a click hands the entry
 * back to the PromoteController.
 */
using UnityEngine;

namespace Base
{
	public class PromoteItemController
	{
		private LSharpBehavior behavior_;
		private KnapsackIconView iconView_;
		private EidolonInfo info_;
		public UILabel eidolonLevel_;
		public UILabel starItem_;
		public GameObject eidolonIconParent_;
		/// <summary>
		/// Team badge. InitE shows it only when EmbattleManager reports the eidolon in an attack
		/// team, and InitH always shows it.
		/// </summary>
		private GameObject mUpObj;
		private PromoteController awakeC_;
		/// <summary>
		/// Id shown by this entry. It is 0 for the empty placeholder, and OnThisItem ignores clicks
		/// while it is 0.
		/// </summary>
		private int mId;
		private GameObject tipIcon;
		/// <summary>
		/// Rune signature from the last GetRuneString call. SetTip compares the old and new values
		/// to decide whether the icon must be redrawn.
		/// </summary>
		private string tipString=string.Empty;
		public PromoteItemController(LSharpBehavior behavior)
		{
			behavior_ = behavior;
			mUpObj = behavior.GetCtrl ("up_obj");
		}
		public GameObject gameObject
		{
			get{return behavior_.gameObject;}
		}
		public void InitE(EidolonInfo info, PromoteController awakeC)
		{
			info_ = info;
			//进入宝物界面时给武器id 
			if(info_!=null){
				mId = info_.GetEidolonID();
				// The object is named after the id because sorting reads the object name. The
				// placeholder gets "9999" instead.
				behavior_.gameObject.name = mId.ToString();
				behavior_.GetCtrl("EidolonObj").SetActive(true);
				behavior_.GetCtrl("noneIcon").SetActive(false);
			}else{
				mId=0;
				behavior_.gameObject.name="9999";
				behavior_.GetCtrl("EidolonObj").SetActive(false);
				behavior_.GetCtrl("noneIcon").SetActive(true);
				// Returning here leaves awakeC_, the labels and the listener unset, so a
				// placeholder never runs InitItem or receives SetTip.
				return;
			}

			awakeC_ = awakeC;
			//自动选择当前正选择宝物
			if (mId == awakeC_.GetCurEidolonId()) {
				// The toggle's Start is called by hand right after its value is set, along with
				// showing the highlight background.
				behavior_.GetComponent<UIToggle>().value=true;
				behavior_.GetComponent<UIToggle>().Start();
				behavior_.GetCtrl ("eidolon_list_item_bg_selected").SetActive(true);
			} else {
				behavior_.GetCtrl ("eidolon_list_item_bg_selected").SetActive(false);
			}

			eidolonIconParent_ = behavior_.GetCtrl("awake_Icon_parent");
			eidolonLevel_ = behavior_.GetLabel("awake_eidolon_item_level");
			starItem_ = behavior_.GetLabel("awake_eidolon_star_item");
			tipIcon = behavior_.GetCtrl ("awake_tip_icon");


			// Badge visibility comes from the attack-team lookup for this eidolon's id.
			mUpObj.SetActive(EmbattleManager.GetInstance()
				.GetEmbattleInfo().GetAttackTeamsByAttackId(info.GetEidolonID()));
			tipIcon.SetActive (false);
			UIEventListener.Get(behavior_.gameObject).onClick =OnThisItem;
			// Paired with OnDestroy, which removes this same SetTip listener.
			EventNotificationCenter.GetInstance ().AddListener<int,bool> ("eidolon_is_can_promote", SetTip);
			// The dot is hidden just above and then set from EidolonTipManager's current state, so
			// the entry is correct before any broadcast arrives.
			SetTip(info.GetEidolonID(),EidolonTipManager.GetInstance().GetIsCanPromoteById(info!=null?info.GetEidolonID():0));
			InitItem();
		}
		public void InitH(HeroInfo heroInfo, PromoteController awakeC)
		{
			//主角要写一个0.因为排序会调用游戏对象名称
			behavior_.gameObject.name = "0";
			mId = heroInfo.GetCharactorId();

			awakeC_ = awakeC;
			//自动选择当前正选择宝物
			if (mId == awakeC_.GetCurEidolonId()) {
				behavior_.GetComponent<UIToggle>().value=true;
				behavior_.GetComponent<UIToggle>().Start();
				behavior_.GetCtrl ("eidolon_list_item_bg_selected").SetActive(true);
			} else {
				behavior_.GetCtrl ("eidolon_list_item_bg_selected").SetActive(false);
			}

			eidolonIconParent_ = behavior_.GetCtrl("awake_Icon_parent");
			eidolonLevel_ = behavior_.GetLabel("awake_eidolon_item_level");
			starItem_ = behavior_.GetLabel("awake_eidolon_star_item");
			tipIcon = behavior_.GetCtrl ("awake_tip_icon");


			// The hero entry always shows the badge and takes its initial dot state from
			// HeroDataManager.IsPromote rather than from a per-id lookup.
			mUpObj.SetActive(true);
			tipIcon.SetActive (false);
			UIEventListener.Get(behavior_.gameObject).onClick =OnThisItem;
			EventNotificationCenter.GetInstance ().AddListener<int,bool> ("eidolon_is_can_promote", SetTip);
			SetTip(heroInfo.GetCharactorId(),HeroDataManager.GetInstance().IsPromote());
			InitItem();
		}
		public void OnDestroy(){
			EventNotificationCenter.GetInstance().RemoveListener<int,bool>("eidolon_is_can_promote", SetTip);
		}
		/// <summary>
		/// 点击了宝物icon时，初始化模型和技能等
		/// </summary>
		/// <param name="go">Go.</param>
		public void OnThisItem(GameObject go)
		{
			// The empty placeholder has nothing to open.
			if(mId == 0)
				return;
			
			//如果是人物就调用awakeController的PlayerInit
			if (mId == HeroManager.GetInstance().GetHeroInfo().GetCharactorId())
			{
				// The hero entry asks PromoteController to redraw the player view, and every other
				// id passes the cached EidolonInfo instead.
				awakeC_.OnPlayerInit(null);
			}
			else//不是人物，就调用awake的EidolonInit
			{
				awakeC_.RefreshEidolonModleText(info_);
			}
		}
		/// <summary>
		/// 初始化宝物列表中的选择Item
		/// </summary>
		private void InitItem()
		{
			// The entry counts as the hero when mId equals the current hero's character id, and is
			// treated as an eidolon otherwise.
			starItem_.text = string.Empty;
			//用于主角
			//如果是主角图标就访问主角id初始化图标
			if (mId == HeroManager.GetInstance().GetHeroInfo().GetCharactorId())
			{
				eidolonLevel_.text = HeroManager.GetInstance().GetLevel().ToString();
				starItem_.text = BJUtility.CreateQualityStarMini(HeroManager.GetInstance().GetHeroInfo().GetStar());
			}
			//用于宝物
			else
			{
				eidolonLevel_.text = info_.GetLevel().ToString();
				starItem_.text = BJUtility.CreateQualityStarMini(info_.GetStar());
			}
			// The icon view is looked up once and then kept across later inits and SetTip redraws.
			if(!iconView_)
			{
				iconView_ = eidolonIconParent_.GetComponent<KnapsackIconView>();
			}

			iconView_.Refresh(mId,false);
		}

		public GameObject GetGameObject()
		{
			return behavior_.gameObject;
		}
		/// <summary>
		/// 设置红点显示隐藏  true--display  false---hide
		/// </summary>
		/// <param name="istip">If set to <c>true</c> istip.</param>
		private void SetTip(int id,bool istip){
			// Broadcasts reach every subscribed entry, so only the entry whose mId equals the
			// broadcast id reacts.
			if (behavior_ == null) {
				return;
			}
			if (mId == id) {
				if (mId == HeroManager.GetInstance().GetHeroInfo().GetCharactorId()) {
					if (tipIcon != null) {
						tipIcon.SetActive (istip);
					}
					if (iconView_) {
						iconView_.Refresh (mId, false);
					}
					//用于主角
					//如果是主角图标就访问主角id初始化图标
					
					eidolonLevel_.text = HeroManager.GetInstance().GetLevel().ToString();
					starItem_.text = BJUtility.CreateQualityStarMini(HeroManager.GetInstance().GetHeroInfo().GetStar());
				} else {
					// An eidolon with no tip handler always gets its dot hidden, whatever istip
					// says.
					EidolonInfoTipHandler tipHandler=EidolonManager.GetInstance().GetTipHandler (id);
					// The old signature is saved before GetRuneString rebuilds it. For example,
					// runes 10 and 11 at rune level 2 give "10112", and after a level-up "10113"
					// differs, so the icon is refreshed.
					string oldTipString = tipString;
					if (tipHandler != null) {
						if (tipIcon != null) {
							tipIcon.SetActive (istip);
						}
						// info_ is fetched again from EidolonManager by id, so level, stars and
						// runes reflect the latest data rather than the object given to InitE.
						info_ = EidolonManager.GetInstance ().GetEidolonInfoMapByEidolonID (info_.GetEidolonID ());
						GetRuneString (info_);
						if (iconView_&&oldTipString!=tipString) {
							iconView_.Refresh (info_.GetEidolonID (), false);
						}
						//用于宝物
						eidolonLevel_.text = info_.GetLevel ().ToString ();
						starItem_.text = BJUtility.CreateQualityStarMini (info_.GetStar ());
					} else {
						if(tipIcon != null)
							tipIcon.SetActive (false);
					}
				}
			}
			
		}
		/// <summary>
		/// Builds the signature by concatenating every rune id in the order of the rune map's
		/// Values, then appending the rune level.
		/// </summary>
		private void GetRuneString(EidolonInfo eidolonInfo){
			tipString = string.Empty;
			foreach(EidolonRuneInfo info in eidolonInfo.GetRuneInfo().Values){
				tipString += info.GetId ().ToString();
			}
			tipString += eidolonInfo.GetRuneLv().ToString ();
		}
	}
}
