/*
 * Fills the defensive-team detail panel for one arena player: it creates six team slots from a
 * template, fills the top row from targetInfo, and binds each targetTeam id to a slot together
 * with enemyInfo. targetTeam may arrive either as a JSON array or as a string holding one; a
 * string is parsed first. Init ends by toggling the panel's visibility, which shows it if it was
 * hidden.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace Base
{
	public class ArenaRankInfoDetail
	{
		private LSharpBehavior mBehavior;
		// top ui
		private UISprite icon;     // 头像 2014.8.23 -- 改为图片
		private UILabel level;     // 等级
		private UILabel heroName;  // 英雄姓名
		// middle ui
		private UIGrid grid;       // 排行榜
		private GameObject mPreEidolonItemObj;  // 排行榜预制体
		
		private ArenaEidolonItem[] arenaEidolonItem;
		/// <summary>
		/// Fixed at six, the number of team slots made on each Init.
		/// </summary>
		private readonly int eidolonCount = 6;
		
		public ArenaRankInfoDetail(LSharpBehavior behavior)
		{
			mBehavior = behavior;	
			// top ui
			icon = mBehavior.GetSprite("arena_heroinfoIcon_sprite");   
			level = mBehavior.GetLabel("arena_heroinfolevelvalue_label");
			heroName = mBehavior.GetLabel("arena_heroinfoname_label");
			// middle ui
			grid = mBehavior.GetGrid("arena_defendembattle_grid"); 
			mPreEidolonItemObj = mBehavior.GetCtrl("arena_eidolonitem_go");
		}
		
		public void Start()
		{
		}
		
		public void Init(JsonValue json)
		{
			
			arenaEidolonItem = new ArenaEidolonItem[eidolonCount];
			
			for(int i = 0; i < eidolonCount; i++)
			{
				arenaEidolonItem[i] = ArenaEidolonItem.Create(mPreEidolonItemObj, grid.gameObject);
			}
			
			// The grid is repositioned once, after all six slots exist, so they are laid out
			// together.
			grid.Reposition();
			
			JsonValue targetInfo = json.Get("targetInfo");
			
			// The icon value is used directly as the sprite name, not as an id.
			icon.spriteName = targetInfo.Get("icon").ToString();
			level.text = targetInfo.Get("level").ToString();
			heroName.text = targetInfo.Get("name").ToString();
			
			JsonValue targetTeam = json.Get("targetTeam");
			if (!targetTeam.IsArray())
			{
				// Turns a team sent as a JSON string into an array so it can be indexed below.
				targetTeam = JsonUtility.ToObjectFromJS(targetTeam.GetString());
			}
			for(int i = 0; i < targetTeam.GetLength();i++)
			{
				arenaEidolonItem[i].InitTarget(targetTeam.Get(i).GetInt(), json.Get("enemyInfo"));
			}
			
			Toggle();
		}
		
		public void Toggle()
		{
			mBehavior.gameObject.SetActive(!mBehavior.gameObject.activeSelf);
		}
	}
}
