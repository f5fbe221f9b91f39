/*
 * Drives the rank board through a started game and through a board built by hand, and checks how
 * each rank kind (level, star, eidolon, guild) fills its rows and its own-rank section, and how a
 * tapped player or guild row opens its detail. The same file checks how the summon effect factory
 * parents its effects and how the summon preview panel lays out each tab. Replies are queued with
 * Reply before the call that sends their request, and GameServer.requests records each sent
 * request as its id followed by its JSON body. FrameLoop advances frames or time so that panels
 * opened at start and timed moves can finish.
 */
using System.Linq;
using Base;
using UnityEngine;
using Xunit;

public class RankSummonTests : EngineTest
{
	/// <summary>
	/// Builds a board from the RankBoard prefab with no login, for tests that call Init with their
	/// own JSON.
	/// </summary>
	static RankController Board()
	{
		return BaseBehavior.GetControllerObj<RankController>(Object.Instantiate(Resources.Load<GameObject>("RankBoard")));
	}

	/// <summary>
	/// Row i is the i-th child of the active level_rank_tab list, so rows follow the order the
	/// board laid them out in.
	/// </summary>
	static Transform Row(int i)
	{
		return FindActive("level_rank_tab").transform.GetChild(i);
	}

	/// <summary>
	/// Reads activeSelf, so a child whose own flag is on still counts as shown under a hidden
	/// parent.
	/// </summary>
	static bool Shown(Transform t, string name)
	{
		return FindObjBJUtility.FindChild(t.gameObject, name).activeSelf;
	}

	/// <summary>
	/// Joins the sprite names of every KnapsackIconView under the named grid, in child order,
	/// giving for example "70002,70003".
	/// </summary>
	static string Icons(Transform section, string grid)
	{
		return string.Join(",", section.Find(grid).GetComponentsInChildren<KnapsackIconView>().Select(v => v.icon_.spriteName));
	}

	[Fact]
	public void PlayerBoardOpenedAtStartCapsTheOwnRankGivesMedalsToTheTopThreeAndAsksForATappedPlayer()
	{
		// Builds four rows: gpIds p1, p2 and p3 and then a4, heroId i, icon 100+i, level 40-i and
		// combat i*1000, so row 4 has icon 104, level 36 and gpId a4.
		string rows = string.Join(",", Enumerable.Range(1, 4).Select(i => "{\"gpId\":\"" + (i == 4 ? "a" : "p") + i + "\",\"heroId\":" + i
			+ ",\"icon\":" + (100 + i) + ",\"eidolonId\":70002,\"name\":\"N" + i + "\",\"societyName\":\"G\",\"level\":" + (40 - i) + ",\"eidolonCombat\":" + i * 1000 + "}"));
		Reply((int)NetType.CG_REQ_LOGIN, "{}");
		// The own rank of 12345 is over the display cap, which is why the label reads 9999+ below.
		Reply((int)NetType.CG_REQ_RANK_LIST, "{\"ranks\":[" + rows + "],\"rank\":12345,\"level\":30}");
		// The launch args open RankBoard on its level tab once MainScene has loaded.
		GameManager.launchArgs = new[] { "MainScene", "RankBoard:level" };
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frames(3);
		// The request after login asks for the level tab's list with rankId 0.
		Assert.Equal("20010 {\"rankId\":0}", GameServer.requests[1]);
		RankController board = BaseBehavior.GetControllerObj<RankController>(FindActive("RankBoard"));
		Assert.Equal("9999+", Text("item_rankx_label"));
		Assert.Equal("LV.30", Text("item_lv_label"));
		// Row 0 gets the first medal, the effect and item_hero_1; row 3, past the top three, falls
		// back to item_rank_other with its number and to item_role_other.
		Assert.True(Shown(Row(0), "item_rank_1") && Shown(Row(0), "paihangbang_effect_blue") && Shown(Row(0), "item_hero_1"));
		Assert.False(Shown(Row(0), "item_rank_other") || Shown(Row(1), "item_hero_1"));
		Assert.True(Shown(Row(3), "item_rank_other") && Shown(Row(3), "item_role_other"));
		Assert.False(Shown(Row(3), "paihangbang_effect_blue"));
		Assert.Equal("4", Row(3).Find("item_rank_other/item_rank_label").GetComponent<UILabel>().text);
		Assert.Equal("LV.36", Row(3).Find("item_role_other/item_lv_label_other").GetComponent<UILabel>().text);
		Assert.Equal("104", Row(3).GetComponentInChildren<KnapsackIconView>().icon_.spriteName);
		// CloseEffect hides the row effect that was shown above.
		board.CloseEffect();
		Assert.False(Shown(Row(0), "paihangbang_effect_blue"));

		// Re-initialising the same board with another rank kind swaps each row's fields: the star
		// kind shows item_story_star_lv_sprite11, and switching back to level hides it again.
		board.Init(JsonValue.Parse("{\"ranks\":[" + rows + "]}"), RankId.story_star_lv);
		Assert.True(Shown(Row(3), "item_story_star_lv_sprite11"));
		board.Init(JsonValue.Parse("{\"ranks\":[" + rows + "],\"level\":30}"), RankId.level);
		Assert.True(Shown(Row(3), "item_lv_label_other"));
		Assert.False(Shown(Row(3), "item_story_star_lv_sprite11"));
		// An own rank of exactly 9999 is shown as it is, with no plus sign.
		board.Init(JsonValue.Parse("{\"ranks\":[" + rows + "],\"rank\":9999,\"battleCombat\":777}"), RankId.eidolon);
		Assert.Equal("9999", Text("item_rankx_label"));
		// For the eidolon kind, row 0 shows the eidolon's name key, the player name in the guild
		// column and its combat of 1 * 1000 in the level column, and its icon becomes the eidolon
		// id.
		Assert.Equal("eidolon_70002_name", Text("item_role_label_1_3"));
		Assert.Equal("N1", Text("item_role_guild_name_label_1_3"));
		Assert.Equal("1000", Text("item_lv_label_1_3"));
		Assert.Equal("70002", Row(0).GetComponentInChildren<KnapsackIconView>().icon_.spriteName);

		// The team reply is queued before the tap because the tap sends 20011 at once with the
		// row's gpId.
		Reply(20011, "{\"sc\":0,\"attackTeam\":[70001,70003]}");
		Row(3).gameObject.SendMessage("OnClick");
		Assert.Equal("20011 {\"targetGpId\":\"a4\",\"teamKey\":\"attackTeam\"}", GameServer.requests.Last());
		// Two frames let the player detail open; it shows the row's name and one icon for each
		// attack team id.
		FrameLoop.Frames(2);
		Assert.Equal("N4", Text("name_label"));
		Assert.Equal("70001,70003", string.Join(",", FindActive("team_grid").GetComponentsInChildren<KnapsackIconView>().Select(v => v.icon_.spriteName)));
	}

	[Fact]
	public void GuildBoardShowsTheGuildViewOnlyWithAGuildAndALevelAndOpensTheGuildInfo()
	{
		// The reply is left unclosed so tests can append societyLevel or just the brace; its
		// description holds a backslash and an n, which the info panel turns into a real newline.
		string reply = "{\"ranks\":[{\"name\":\"Dawn\",\"logo\":7,\"level\":5,\"societyLordName\":\"Ann\",\"battleCombat\":900,"
			+ "\"memberNum\":18,\"maxMemberNum\":30,\"des\":\"a\\\\nb\"}],\"rank\":2";
		// The player has a guild here; it is cleared later with null to show the no-guild text.
		GuildManager.GetInstance().Init(JsonValue.Parse("{\"societyId\":501,\"name\":\"Dawn\"}"));
		RankController board = Board();
		// With a guild and a societyLevel, the own section shows the guild view; the same reply
		// without societyLevel shows item_no_guild instead.
		board.Init(JsonValue.Parse(reply + ",\"societyLevel\":5}"), RankId.guild);
		Assert.NotNull(FindActive("item_can_guild"));
		Assert.Null(FindActive("item_no_guild"));
		Assert.Equal("5", Text("item_lv_label"));
		Assert.Equal("7", FindActive("guildSprite").GetComponent<UISprite>().spriteName);
		Assert.Null(FindActive("arena_recordiconbg_sprite"));
		Assert.Equal("Ann", Text("item_role_guild_name_label_1_3"));
		Assert.Equal("5", Text("item_lv_label_1_3"));
		board.Init(JsonValue.Parse(reply + "}"), RankId.guild);
		Assert.NotNull(FindActive("item_no_guild"));
		Assert.Null(FindActive("item_can_guild"));
		// With no guild, the no-guild label reads rank_no_guild and the level label stays hidden.
		GuildManager.GetInstance().Init(JsonValue.Parse("null"));
		board.Init(JsonValue.Parse(reply + ",\"societyLevel\":5}"), RankId.guild);
		Assert.Equal("rank_no_guild", Text("item_no_guild_label"));
		Assert.Null(FindActive("item_lv_label"));
		// The star and level kinds still fill the own section from value and level when the ranks
		// list is empty.
		board.Init(JsonValue.Parse("{\"ranks\":[],\"value\":12}"), RankId.story_star_lv);
		Assert.Equal("12", Text("item_story_star_lv_num_label"));
		board.Init(JsonValue.Parse("{\"ranks\":[],\"level\":30}"), RankId.level);
		Assert.Equal("LV.30", Text("item_lv_label"));
		Assert.Equal("level_tab_label:", Text("level_rank_desc_lv_label"));
		Assert.Null(FindActive("item_story_star_lv_sprite"));
		Assert.Null(FindActive("item_no_guild"));
		// The board goes back to the guild kind so that row 0 is a guild row for the tap below.
		board.Init(JsonValue.Parse(reply + ",\"societyLevel\":5}"), RankId.guild);

		// Tapping a guild row opens RankGuildInfoPanel filled from that row: "Lv." plus the level,
		// members over the maximum, and the leader caption key.
		Row(0).gameObject.SendMessage("OnClick");
		Assert.Equal("Lv.5", Text("lv_label"));
		Assert.Equal("18/30", Text("guild_num_label"));
		Assert.Equal("a\nb", Text("des_label"));
		Assert.Equal("rank_guild_leader", Text("societyLordLabel"));
		Click("close_btn");
		Assert.Null(FindActive("RankGuildInfoPanel"));
	}

	[Fact]
	public void SummonEffectFollowsTheEidolonsQualityAndAlwaysPlaysTheSound()
	{
		// The parent carries a UIWidget so that the effect's WidgetRenderQueueModifier can point
		// at it.
		GameObject parent = NewObject("slot", typeof(UIWidget));
		SummonEffectFactory factory = SummonEffectFactory.GetInstance();
		// For 70001 the factory puts Super_Eidolon_Effect under the parent and returns its
		// EidolonSite child; 70004 gets Normal_Eidolon_Effect instead.
		GameObject site = factory.CreateEidolonEffect(70001, parent);
		Assert.Equal("EidolonSite", site.name);
		Assert.Equal("Super_Eidolon_Effect", site.transform.parent.name);
		Assert.Same(parent, site.transform.parent.parent.gameObject);
		Assert.Same(parent.GetComponent<UIWidget>(), site.transform.parent.GetComponent<WidgetRenderQueueModifier>().widget);
		Assert.Equal("Normal_Eidolon_Effect", factory.CreateEidolonEffect(70004, parent).transform.parent.name);
		// 70999 and 1002 get no effect, and the factory returns the parent itself, so the parent
		// keeps exactly the two children made above.
		Assert.Same(parent, factory.CreateEidolonEffect(70999, parent));
		Assert.Same(parent, factory.CreateEidolonEffect(1002, parent));
		Assert.Equal(2, parent.transform.childCount);
		// All four calls play zhaohuan on their own AudioSource, including the two that made no
		// effect.
		Assert.Equal(new[] { "zhaohuan", "zhaohuan", "zhaohuan", "zhaohuan" },
			FindActive("AudioManager").GetComponents<AudioSource>().Select(s => s.clip.name));
	}

	[Fact]
	public void SummonPreviewOpenedAtStartShowsEachTabsPoolByStarAndCallsBackOnExit()
	{
		Reply((int)NetType.CG_REQ_LOGIN, "{\"summons\":[{\"summonId\":1},{\"summonId\":2}]}");
		// The launch args open SummonEidolonLookPanel after the login, on the tab_extreme tab with
		// two star sections.
		GameManager.launchArgs = new[] { "MainScene", "SummonEidolonLookPanel" };
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frames(3);
		bool closed = false;
		// The callback gets a bool, which is true once the exit button closes the panel.
		FindActive("SummonEidolonLookPanel").GetControllerObj<SummonEidolonLookPanelController>().SetCallBack(b => closed = b);
		Transform view = FindActive("scroll_view_panel").transform;
		Assert.Equal(2, view.childCount);
		// Section 0 is the 4-star pool; on this tab it has a second grid and extend labels, one of
		// which gives the hero level needed.
		Transform star4 = view.GetChild(0);
		Assert.Equal("4_look_title", star4.Find("class_title").GetComponent<UILabel>().text);
		Assert.Equal("70002,70003", Icons(star4, "class_eidolon_parent"));
		Assert.Equal("70003,70001", Icons(star4, "class_eidolon_parent2"));
		Assert.True(Shown(star4, "enxtendModeLabel2_2"));
		Assert.Equal("(Needs hero level 40)", star4.Find("enxtendModeLabel2_1").GetComponent<UILabel>().text);
		Assert.Equal("70001", Icons(view.GetChild(1), "class_eidolon_parent"));
		Assert.True(FindActive("tab_extreme").GetComponent<UIToggle>().value);

		// Switching to tab_diamond rebuilds the list into three star sections, from 4 down to 2,
		// with no second grid; after 3 seconds the scroll view rests at y -192.
		Click("tab_diamond");
		FrameLoop.Run(3f);
		Assert.False(FindActive("tab_extreme").GetComponent<UIToggle>().value);
		Assert.Equal(new[] { "4_look_title", "3_look_title", "2_look_title" },
			view.Cast<Transform>().Select(t => t.Find("class_title").GetComponent<UILabel>().text));
		Assert.Equal("70002,70003", Icons(view.GetChild(0), "class_eidolon_parent"));
		Assert.False(Shown(view.GetChild(0), "class_eidolon_parent2") || Shown(view.GetChild(0), "enxtendModeLabel2_2"));
		Assert.Equal(new Vector3(0, -192, 0), view.localPosition);

		// Tapping an icon in the 2-star section opens its detail, which names eidolon 70004.
		view.GetChild(2).GetComponentInChildren<KnapsackIconView>().icon_.gameObject.SendMessage("OnClick");
		Assert.Equal("eidolon_70004_name", Text("prop_name_label"));
		Click("exit_btn");
		Assert.True(closed);
		Assert.Null(FindActive("SummonEidolonLookPanel"));

		// With summonExtreceIsShow off, Create builds the panel without the extreme tab and with
		// three sections.
		GlobalConfig.GetInstance().summonExtreceIsShow = false;
		SummonEidolonLookPanelController.Create();
		Assert.Null(FindActive("tab_extreme"));
		Assert.Equal(3, FindActive("scroll_view_panel").transform.childCount);
	}

	[Fact]
	public void TestMoveScrollsItsListToTheItemOnce()
	{
		// One object holds both the scroll view and the move action, so the action moves the
		// object whose position is checked.
		GameObject view = NewObject("view", typeof(UIScrollView), typeof(UIMoveToItemAction));
		UIMoveToItemAction action = view.GetComponent<UIMoveToItemAction>();
		action.scrollView = view.GetComponent<UIScrollView>();
		TestMove test = NewObject("test", typeof(TestMove)).GetComponent<TestMove>();
		test.moveAction = action;
		test.moveIndex = 3;
		// isMove is cleared on the next frame, so the move runs once; three seconds later, index 3
		// has brought the view to y 300.
		test.isMove = true;
		FrameLoop.Frame();
		Assert.False(test.isMove);
		FrameLoop.Run(3f);
		Assert.Equal(new Vector3(0, 300, 0), view.transform.localPosition);
	}
}
