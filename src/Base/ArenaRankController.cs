/*
 * Runs the arena leaderboard panel: Create loads the panel prefab, binds its controller and runs
 * Init. Init fills the player's own name, level, current and best rank, and hides the detail menu.
 * It then waits for the panel's NextFrame event to request the rank list from the server. The
 * reply's ranks array drives an endless scrolling list that reuses item objects and binds each to
 * its entry by index. Rank items call back into LoadArenaRankMenu to open a detail menu for the
 * chosen player.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Base
{
	public class ArenaRankController {

		private const string GUI_PATH = "ArenaRankPanel";
		private LSharpBehavior mBehavior;
		// top ui
		private UIComponent mRoot;
	   	private BJLanguageTextPair arenaRankTitle;   // 排行榜
		private BJLanguageTextPair arenaRankRanknow; // 当前排名
		private BJLanguageTextPair arenaRankRanktop; // 最高排名
		private UILabel heroName;  // 英雄姓名
		private UILabel heroLevel; // 英雄等级
		private UILabel heroRank;  // 英雄现在排名
		private UILabel heroTopRank; // 英雄最高排名
		// middle ui
		private UIEndlessList endlessList;
		private UIGrid rankGrid;   // 排行榜
		private GameObject mPreRankItemObj; // 排行榜预制体
		// detail
		public GameObject mHeroInfoDetail;  // 排行榜详情
		public GameObject mHeroInfoDetailMenu;  // 主角详情面板 主角ID=[1,2]时不可开启
		// 详情菜单
		private GameObject arenaRankMenu_;
		
		
		private JsonValue rankList_;
		private UIComponent mUIComponent;

		public ArenaRankController(LSharpBehavior behavior)
		{
			mBehavior = behavior;
			mUIComponent = mBehavior.gameObject.GetComponent<UIComponent>();
			// This holds the same component as mUIComponent; mRoot is the one used to register the
			// NextFrame listener.
			mRoot = mBehavior.gameObject.GetComponent<UIComponent>();
			// top ui
			this.arenaRankTitle = mBehavior.GetTextPair("arena_standardtitle_label");  
			// Each text pair gets its key from ArenaLanguageString before Init calls Refresh, so
			// the key must be set first for the right text to show.
			this.arenaRankTitle.key = ArenaLanguageString.GetInstance().arena_rank_title;
			
			this.arenaRankRanknow = mBehavior.GetTextPair("arena_inforank_label");       
			this.arenaRankRanknow.key = ArenaLanguageString.GetInstance().arena_rank_ranknow;
			
			this.arenaRankRanktop = mBehavior.GetTextPair("arena_infotoprank_label");     
			this.arenaRankRanktop.key = ArenaLanguageString.GetInstance().arena_rank_ranktop;
			
			heroName = mBehavior.GetLabel("arena_infoname_label");
			heroLevel = mBehavior.GetLabel("arena_infolevelvalue_label");
			heroRank = mBehavior.GetLabel("arena_inforankvalue_label");
			heroTopRank = mBehavior.GetLabel("arena_infotoprankvalue_label");
			
			// middle ui
			endlessList = mBehavior.GetCtrl("arena_content_endlessview").GetComponent<UIEndlessList>();
			rankGrid = mBehavior.GetGrid("arena_rankcontent_grid");
			mPreRankItemObj = mBehavior.GetCtrl("arena_rankitem_go");
			
			// arena detail
			mHeroInfoDetail = mBehavior.GetCtrl("arena_heroinfodetail_go");
			mHeroInfoDetailMenu = mBehavior.GetCtrl("arena_heroinfodetailmenu_go");
			
			// 详情菜单
			arenaRankMenu_ = mBehavior.GetCtrl("ArenaRankMenu");
			
		}
		
		public static ArenaRankController Create()
		{
			GameObject go = AssetBundleLoad.Instance.CreateGameObject(GUI_PATH);
			ArenaRankController controller = BaseBehavior.GetControllerObj<ArenaRankController>(go);
			controller.Init();
			return controller;
		}
		
		// Use this for initialization
		public void Start () {
		}
		
		// init
		private void Init()
		{
			// other class init
			LanguageTextPairInit();
			InitHeroRankInfo();
			// request rank data library
			mRoot.AddEventListener("NextFrame", NextFrame,  this.mBehavior.GetInstanceID().ToString());
			arenaRankMenu_.gameObject.SetActive(false);
			
		}
		
		private void NextFrame(GameObject go)
		{
			SendGetRankList();
		}
		
		// languageText init
		private void LanguageTextPairInit()
		{ 
			arenaRankTitle.Refresh(); 
			arenaRankRanknow.Refresh();
			arenaRankRanktop.Refresh();
		}
		// init hero info
		private void InitHeroRankInfo()
		{
			ArenaHeroInfo info = ArenaManager.GetInstance().GetArenaHeroInfo();
			
			heroName.text = info.GetHeroName();
			// The level comes from HeroManager rather than from the arena hero info that supplies
			// the other three fields.
			heroLevel.text = HeroManager.GetInstance().GetLevel().ToString(); //区别主角排名的等级
			heroRank.text = info.GetHeroRank();
			heroTopRank.text = info.GetHeroTopRank();
		}
		// set rank list
		private void SetRankList(JsonValue json)
		{
			// The template item is hidden so only the copies made by the endless list appear.
			mPreRankItemObj.SetActive(false);
			// rankList_ is stored before endlessList.Init because OnInitItem reads it by index as
			// the list builds its items.
			rankList_ = json.Get("ranks");
			int num = rankList_.GetLength();
			// The item count is the length of the returned ranks array, so an empty array gives an
			// empty list.
			endlessList.Init(OnInitItem, num, mPreRankItemObj);
		}
		
		// set rank detail
		public void LoadArenaRankMenu(JsonValue json, GameObject parentObj)
		{
			ArenaRankMenu arenaRankMenu = BaseBehavior.GetControllerObj<ArenaRankMenu>(arenaRankMenu_);
			// The menu is keyed by the entry's gpId and opened as an arena info menu, placed
			// against parentObj, which is the clicked item's detail button.
			arenaRankMenu.Init(json.Get("gpId").GetString(),InfoType.info_arena,parentObj);
			arenaRankMenu_.SetActive(true);
		}
		
		public void SendGetRankList()
		{
			// Command 21303 is answered by SetRankList; the request asks from start 0 with num 50.
			SocketNetCommand cmd = new SocketNetCommand(mBehavior, 21303, SetRankList);
			cmd.AddField("start", 0);
			cmd.AddField("num", 50);
			SocketManager.GetInstance().Send(cmd);
		}
		
		// on init item
		private void OnInitItem(GameObject go, int realIndex)
		{
			// realIndex is the entry's position in rankList_, so a reused item object is rebound
			// to whatever entry it now shows.
			ArenaRankItem rankItem = BaseBehavior.GetControllerObj<ArenaRankItem>(go);
			rankItem.Init(rankList_.Get(realIndex),this);
		}		 
	}
}
