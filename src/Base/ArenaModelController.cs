/*
 * Drives a 3D arena model slot that shows either the player's own entry (when Init gets null
 * opponent info) or one opponent's entry, with its rank, name, power, lucky-rank tip and base
 * effects. Init must run first, because SetHeroModel, SetDragonModel and OnClickModel all branch
 * on the stored opponent info. The model is loaded in the background: the Set methods start a load
 * coroutine on the behavior and return after one frame without waiting. When loading finishes, a
 * callback adds the top-three base effect, which reads the rank text that Init wrote.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Base{
public class ArenaModelController{
		public const string EFFECT_PATH = "denglurenw_effect"; //默认底座
		public const string VIP_EFFECT_PATH = "arena_model_effect_";  //前3名 底座

		public const string NORMAL_SPRITE_NAME = "di_paiming_lan"; 
		public const string LUCKY_SPRITE_NAME = "di_paiming_zi"; 
		
		private GameObject mModelParent;
		private GameObject mEffectParent;
		
		public GameObject mShadowObj;
		private UILabel mRank;
		private UILabel mName;
		private UILabel mPower;
		private BJLanguageTextPair mItemRankLabel1;
		private BJLanguageTextPair mItemRankLabel2;
		private int vipLv;
		private JsonValue mOpponentInfo;
		/// <summary>
		/// Stays null until SetHeroModel loads the player's own model, and is never set when an
		/// opponent is shown.
		/// </summary>
		private HeroModelInfoBLL mModelBll;  //自己的opponentInfo为null
	 	
		//来着那个控制器
		private ArenaController mArenaC;
		private LSharpBehavior mBehavior;
		private GameObject luckyTip;
		
		private int mArenaRank;
		
		
		private UISprite luckyBg;
		
		public ArenaModelController(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			luckyBg = mBehavior.GetSprite("lucky_sprite_bg");
			mModelParent = mBehavior.GetCtrl("arena_model_parent");
			mEffectParent = mBehavior.GetCtrl("arena_effect_parent");
			
			mItemRankLabel1 = mBehavior.GetTextPair("arena_panel_item_rank_text1");
			mItemRankLabel2 = mBehavior.GetTextPair("arena_panel_item_rank_text2");
			mRank = mBehavior.GetLabel("arena_opponentrankvalue_label");
			mName = mBehavior.GetLabel("arena_opponentname_label");
			mShadowObj = mBehavior.GetCtrl("shadowObj");
			luckyTip = mBehavior.GetCtrl("arena_model_lucky_tip");
			mPower = mBehavior.GetLabel("arena_opponent_power_value_label");
		}
		
		public void Init(ArenaController arenaC, JsonValue opponentInfo)
		{
			mArenaC = arenaC;
			mOpponentInfo = opponentInfo;
			// Both rank text pairs are refreshed before the labels are filled, so their localized
			// text is shown whichever branch runs below.
			mItemRankLabel1.Refresh();
			mItemRankLabel2.Refresh();
			//主角
			if(mOpponentInfo == null)
			{
				ArenaHeroInfo heroArenaInfo = ArenaManager.GetInstance().GetArenaHeroInfo();
				mRank.text = heroArenaInfo.GetHeroRank();
				
				// Keeps the rank as an int as well as the label text; int.Parse throws if
				// GetHeroRank does not return a plain integer.
				mArenaRank = int.Parse(heroArenaInfo.GetHeroRank());
				mName.text = heroArenaInfo.GetHeroName();
				mPower.text = heroArenaInfo.GetCombatPower().ToString();
			}
			else
			{
				mRank.text = mOpponentInfo.Get("arenaRank").ToString();
				mArenaRank = mOpponentInfo.Get("arenaRank").GetInt();
				mName.text = mOpponentInfo.Get("name").ToString();
				mPower.text = mOpponentInfo.Get("battleCombat").ToString();
			}
			
			// The background uses LUCKY_SPRITE_NAME when the entry's gpId equals the current
			// player's gpId, otherwise NORMAL_SPRITE_NAME.
			luckyBg.spriteName = (mOpponentInfo == null || mOpponentInfo.Get("gpId").ToString() == PlayerInfo.GetInstance().GetGpId()) ? LUCKY_SPRITE_NAME : NORMAL_SPRITE_NAME;
			// The rank is parsed back from the label text, so any parse failure or exception from
			// CheckRankLuckyOrNot hides the lucky tip instead of breaking Init.
			try{
				luckyTip.SetActive(ArenaManager.GetInstance().CheckRankLuckyOrNot(int.Parse(mRank.text)));
			}
			catch(System.Exception)
			{
				luckyTip.SetActive(false);
			}
			vipLv = mOpponentInfo == null ? PlayerInfo.GetInstance().GetVipLevel() : mOpponentInfo.Get("vipLevel").GetInt();
		} 
		
		//点击模型
		public void OnClickModel()
		{
			// Clicking does nothing for the player's own slot; for an opponent it opens the
			// embattle screen with that opponent's gpId and rank, which are set before that
			// screen's Init.
			if(!IsCanBattle())
			{
				return;  
			}
			ArenaEmbattleController arenaController = ArenaEmbattleController.Create(mArenaC);
			arenaController.SetTargetGpId(mOpponentInfo.Get("gpId").ToString());
			arenaController.SetTargetRank(mOpponentInfo.Get("arenaRank").ToString());
			arenaController.Init();
		}
		
		private bool IsCanBattle()
		{
			// A null opponent info means the slot shows the player, who cannot be challenged, so
			// no tip is shown here.
			if(mOpponentInfo == null)
			{
				return false;
			}
			//如果是自己的话，弹出提示
			if(mOpponentInfo.Get("gpId").ToString() == PlayerInfo.GetInstance().GetGpId())
			{
				WeakTipController.Create(LanguageManager.GetInstance().GetText("arena_battle_self_tip"), true);
				return false;
			}
			return true;
		}
		
		//加载怪形模型
		public IEnumerator SetHeroModel()
		{
			if(mOpponentInfo == null)
			{
				// The player's own look comes from HeroModelInfoBLL after RefreshData: its hero
				// character id plus its equipment list.
				mModelBll = new HeroModelInfoBLL();
				mModelBll.RefreshData();  //获取主角模型数据
				List<int> equipList = mModelBll.GetEquipList();
				int heroCharactorId = mModelBll.GetHeroCharactorId();
				mBehavior.StartCoroutine(LoadHeroModel(heroCharactorId, equipList));
			}
			else
			{
				// Here connectId selects the model: values 1 and 2 load a hero model dressed with
				// the entry's equipment ids, and any other value is loaded as a plain character
				// model with that id.
				int connectId = mOpponentInfo.Get("connectId").GetInt();
				List<int> darkEquips = new List<int>();
				if(connectId == 1 || connectId == 2){  //如果是主角
					// If equipmentIds is null the hero is loaded with an empty equipment list.
					if(!mOpponentInfo.Get("equipmentIds").IsNull()){  //确保有消息值
						for(int i = 0; i < mOpponentInfo.Get("equipmentIds").GetLength(); i ++)
						{//把lsv的编队信息copy一份传进去
							darkEquips.Add(mOpponentInfo.Get("equipmentIds").Get(i).GetInt());
						}
					}
					mBehavior.StartCoroutine(LoadHeroModel(connectId, darkEquips));
				}
				else{//加载怪兽
					mBehavior.StartCoroutine(LoadCharactorModel(connectId));
				}
			}
			// Yields once so the method can be started as a coroutine; the actual load keeps
			// running in the coroutine started above.
			yield return 0;
		}
		//加载小龙模型
		public IEnumerator SetDragonModel()
		{
			int dragonId = 0;
			if(mOpponentInfo == null)
			{
				// For the player, the dragon comes from slot 0 of the current embattle info; for
				// an opponent it comes from the entry's dragonId.
				dragonId = EmbattleManager.GetInstance().GetEmbattleInfo().GetDragonId(0);
			}
			else
			{
				dragonId = mOpponentInfo.Get("dragonId").GetInt();
			}
			// For example, dragonId 0 starts SetHeroModel, so the hero is shown in place of a
			// dragon.
			if(dragonId > 0){		//从lsv读入的小龙id存在
				mBehavior.StartCoroutine(LoadCharactorModel(dragonId));
			}
			else{//没有小龙的话，仍然重新渲染英雄
				mBehavior.StartCoroutine(SetHeroModel());
			}
			
			yield return 0;
		}
		//加载形象模型--主角
		IEnumerator LoadHeroModel(int id, List<int> darkEquips)
		{	
			// SetOther clears both parents before the load begins, so repeated calls replace the
			// shown model and effects instead of stacking them.
			SetOther();	
			// The factory coroutine runs on GameManager; the callback fits the loaded model to UI
			// display, removes its collider, and only then adds the top-three effect.
			yield return GameManager.GetInstance().StartCoroutine(CharactorFactory.GetInstance().LoadHeroAsnyc(id, darkEquips, mModelParent, (GameObject chGo) => {
				CharactorFactory.GetInstance().AdaptToUIShow(chGo, false);
				GameObject.Destroy(chGo.GetComponent<Collider>());
				SetVipEffect();
			}));
			

		}
		//加载形象模型--怪兽
		IEnumerator LoadCharactorModel(int id)
		{	
			SetOther();
			yield return GameManager.GetInstance().StartCoroutine(CharactorFactory.GetInstance().LoadCharactorAsync(id, mModelParent, (GameObject chGo) => {
				CharactorFactory.GetInstance().AdaptToUIShow(chGo, false);  //新的渲染
				GameObject.Destroy(chGo.GetComponent<Collider>());
				SetVipEffect();
			}));
		}
		
		
		/// <summary>
		/// Shared setup for both load paths: empties the model and effect parents, then puts the
		/// default base effect under the model parent and ties its render queue to the shadow
		/// widget.
		/// </summary>
		private void SetOther()
		{
			BJUtility.ClearChild(mModelParent);
			BJUtility.ClearChild(mEffectParent);
			//底座
			GameObject baseEffect = AssetBundleLoad.Instance.CreateGameObject(EFFECT_PATH);
			NGUIUtility.SetParent(baseEffect, mModelParent);
			WidgetRenderQueueModifier.AddIfNull(baseEffect, mShadowObj.gameObject.GetComponent<UIWidget>(), 2);	
		}
		
		//底座特效
		private void SetVipEffect()
		{
			// The prefab name is built from the rank: rank 2 loads VIP_EFFECT_PATH + 2, i.e.
			// arena_model_effect_2, while rank 4 or lower in the table loads nothing.
			int vipPlayerRank = int.Parse(mRank.text);
			if(vipPlayerRank < 4)
			{
				GameObject vipEffect = AssetBundleLoad.Instance.CreateGameObject(VIP_EFFECT_PATH + vipPlayerRank);
				NGUIUtility.SetParent(vipEffect, mEffectParent);
				WidgetRenderQueueModifier.AddIfNull(vipEffect, mShadowObj.gameObject.GetComponent<UIWidget>(), 2);	
			}
		}
	
}
}
