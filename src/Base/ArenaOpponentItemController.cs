/*
 * Controls one opponent card in the arena: Create clones a template item under a parent, activates
 * it and wires its fight button, and SetOpponetInfo then fills the card from one opponent JSON
 * entry. Pressing fight opens the embattle screen aimed at the stored gpId and the shown rank. The
 * gpId field is only filled by SetOpponetInfo, so that call must come before the button is used.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Base
{
	public class ArenaOpponentItemController {
		private LSharpBehavior mBehavior;
		private string targetGpId_;  //发送匹配时使用
		private UILabel targetName;
		private UILabel targetLevel;
		private UILabel targetRank;
		private UILabel targetCombatPower;
		private UISprite targetIcon;
		private BJLanguageTextPair arena_main_opponent_rank;  //(排行:)
		private BJLanguageTextPair arena_main_opponent_combatpower; //(战力) 
		private BJLanguageTextPair arena_main_opponent_fightbtn;  //(挑战)
		private GameObject mFightBtn;
		private GameObject mArenaModel;
		protected GameObject iconParent_;	
		private KnapsackIconView view_;
		private ArenaController arenaC_;
		
		public ArenaOpponentItemController(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			targetName = mBehavior.GetLabel("arena_opponentname_label");
			targetLevel = mBehavior.GetLabel("arena_opponentlevel_label");
			targetRank = mBehavior.GetLabel("arena_opponentrankvalue_label");
			targetCombatPower = mBehavior.GetLabel("arena_opponentcombatpowervalue_label");
			targetIcon = mBehavior.GetSprite("arena_opponenticon_sprite");
			arena_main_opponent_rank = mBehavior.GetTextPair("arena_panel_item_rank_text");
			
			arena_main_opponent_combatpower = mBehavior.GetTextPair("arena_opponentcombatpower_label");
			// The language keys are set at construction, and Init's Refresh calls then show the
			// matching text.
			this.arena_main_opponent_combatpower.key = ArenaLanguageString.GetInstance().arena_main_opponent_combatpower;
			
			arena_main_opponent_fightbtn = mBehavior.GetTextPair("arena_opponentconfirm_label"); //暂时分配
			this.arena_main_opponent_fightbtn.key = ArenaLanguageString.GetInstance().arena_main_opponent_fightbtn;
			mFightBtn = mBehavior.GetCtrl("arena_opponentconfirm_btn");
			mArenaModel = mBehavior.GetCtrl("arena_model");
			iconParent_ = mBehavior.GetCtrl("arena_opponenticon_sprite_bg");
		}
		
		public static ArenaOpponentItemController Create(GameObject preItem, GameObject parent, 
			ArenaController arenaC)
		{
			// The card is a copy of the template preItem, and it is activated because the template
			// may be inactive.
			GameObject item = NGUITools.AddChild(parent, preItem);
			item.SetActive(true);
			
			ArenaOpponentItemController itemController = BaseBehavior.GetControllerObj<ArenaOpponentItemController>(item);
			itemController.Init(arenaC);
			return itemController;
		}
		
		// Use this for initialization
		public void Start () {
		}
		private void Init(ArenaController arenaC) {
			arenaC_ = arenaC;
			arena_main_opponent_rank.Refresh();
			arena_main_opponent_combatpower.Refresh();
			arena_main_opponent_fightbtn.Refresh();
			// The click handler replaces any existing onClick on the fight button rather than
			// adding to it.
			UIEventListener.Get(mFightBtn).onClick = ReadyBattle;
		}
		public GameObject gameObject{
			get{
				return mBehavior.gameObject;
			}
		}
		public void SetOpponetInfo(JsonValue opponentInfo)
		{
			// Every field is copied into the labels as text; only the icon is read as an int.
			targetGpId_ = opponentInfo.Get("gpId").ToString();
			targetName.text = opponentInfo.Get("name").ToString();
			targetLevel.text = opponentInfo.Get("level").ToString();
			targetRank.text = opponentInfo.Get("arenaRank").ToString();
			targetCombatPower.text = opponentInfo.Get("battleCombat").ToString();
			mBehavior.gameObject.SetActive(true);
			view_ = iconParent_.GetComponent<KnapsackIconView>();
			// The icon id goes to the KnapsackIconView on the icon background object, which must
			// already carry that component.
			view_.Refresh(opponentInfo.Get("icon").GetInt(), false); //此处进hero表寻找小龙演示，所以必须传ID
		}
		
		public string GetTargetGpId(){
			return targetGpId_;
		}
		
		/// <summary>
		/// The target rank is read from the label text that SetOpponetInfo wrote, so it reflects
		/// the last opponent set on this card.
		/// </summary>
		public void ReadyBattle(GameObject go)
		{   //发送匹配请求
			ArenaEmbattleController arenaController = ArenaEmbattleController.Create(arenaC_);
			arenaController.SetTargetGpId(targetGpId_);
			arenaController.SetTargetRank(targetRank.text);
			arenaController.Init();
		}
		
		public GameObject GetGameObject()
		{
			return mBehavior.gameObject;
		}
	}
}
