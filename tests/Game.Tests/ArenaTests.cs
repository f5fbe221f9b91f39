using Base;
using UnityEngine;
using Xunit;

public class ArenaTests : EngineTest
{
	static void LogIn(params string[] launchArgs)
	{
		Reply((int)NetType.CG_REQ_LOGIN, "{\"player\":{\"gpId\":\"p1\"},\"hero\":{\"charactorId\":1,\"level\":30,\"equipmentIds\":[3101]},"
			+ "\"arena\":{\"rank\":5,\"topRank\":2,\"name\":\"Rowan\",\"combatPower\":8800,\"luckyRanks\":[5]}}");
		Reply(21303, "{\"ranks\":[{\"gpId\":\"a\",\"arenaRank\":1,\"level\":58,\"name\":\"Ysolde\",\"battleCombat\":15200},"
			+ "{\"gpId\":\"b\",\"arenaRank\":2},{\"gpId\":\"c\",\"arenaRank\":3},{\"gpId\":\"d\",\"arenaRank\":7,\"level\":44,\"name\":\"Thane\",\"battleCombat\":9400}]}");
		GameManager.launchArgs = launchArgs;
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frames(5);
	}

	static bool Shown(GameObject root, string name)
	{
		return FindObjBJUtility.FindChild(root, name).activeSelf;
	}

	[Fact]
	public void RankPanelShowsThePlayerMedalsThenNumbersAndOpensTheMenu()
	{
		LogIn("MainScene", "ArenaRankPanel");
		Assert.Equal("Rowan", Text("arena_infoname_label"));
		Assert.Equal("30", Text("arena_infolevelvalue_label"));
		Assert.Equal("5", Text("arena_inforankvalue_label"));
		Assert.Equal("2", Text("arena_infotoprankvalue_label"));
		Assert.Equal("arena_rank_title", Text("arena_standardtitle_label"));
		Assert.Contains("21303 {\"start\":0,\"num\":50}", GameServer.requests);
		Transform list = FindActive("arena_content_endlessview").transform;
		GameObject first = list.GetChild(1).gameObject, third = list.GetChild(3).gameObject, fourth = list.GetChild(4).gameObject;
		Assert.Equal(5, list.childCount);
		Assert.True(Shown(first, "arena_rank_level_first_label"));
		Assert.False(Shown(first, "arena_rankvalue_label"));
		Assert.True(Shown(third, "arena_rank_level_third_label"));
		Assert.False(Shown(fourth, "arena_rank_level_first_label") || Shown(fourth, "arena_rank_level_third_label"));
		Assert.Equal("7", FindObjBJUtility.FindChild(fourth, "arena_rankvalue_label1").GetComponent<UILabel>().text);
		Assert.Equal("Thane", FindObjBJUtility.FindChild(fourth, "arena_rankname_label").GetComponent<UILabel>().text);
		Assert.Equal("9400", FindObjBJUtility.FindChild(fourth, "arena_rank_powervalue_label").GetComponent<UILabel>().text);
		Assert.Equal("arena_rank_power:", Text("arena_rank_power_label"));
		Assert.Null(FindActive("ArenaRankMenu"));
		Click("arena_detail_menu_btn");
		Assert.NotNull(FindActive("ArenaRankMenu"));
	}

	[Fact]
	public void RankMenuShowsThePlayersDefenceTeamInSixSlots()
	{
		LogIn("MainScene", "ArenaRankPanel");
		Reply(21304, "{\"targetInfo\":{\"icon\":\"head_2\",\"level\":58,\"name\":\"Ysolde\"},\"targetTeam\":\"[70001,70003]\","
			+ "\"enemyInfo\":{\"70001\":{\"level\":40,\"runeLv\":2},\"70003\":{\"level\":35}}}");
		Click("arena_detail_menu_btn");
		Click("arena_rankmenu_detail_btn");
		FrameLoop.Frame();
		Assert.Contains("21304 {\"gpId\":\"a\",\"infoType\":0}", GameServer.requests);
		Assert.Null(FindActive("ArenaRankMenu"));
		Assert.Equal("Ysolde", Text("arena_heroinfoname_label"));
		Assert.Equal("58", Text("arena_heroinfolevelvalue_label"));
		Assert.Equal("head_2", FindActive("arena_heroinfoIcon_sprite").GetComponent<UISprite>().spriteName);
		Transform grid = FindActive("arena_defendembattle_grid").transform;
		Assert.Equal(6, grid.childCount);
		Assert.Equal("70003", grid.GetChild(1).GetComponentInChildren<KnapsackIconView>().icon_.spriteName);
		Assert.Equal("35", FindObjBJUtility.FindChild(grid.GetChild(1).gameObject, "arena_eidolonitem_level_label").GetComponent<UILabel>().text);
		Assert.Equal("", grid.GetChild(2).GetComponentInChildren<KnapsackIconView>().icon_.spriteName);
	}

	[Fact]
	public void OpponentCardShowsTheOpponentAndItsFightButtonOpensTheChallenge()
	{
		ArenaOpponentItemController card = ArenaOpponentItemController.Create(Resources.Load<GameObject>("ArenaOpponentItem"), new GameObject("cards"), new ArenaController());
		card.SetOpponetInfo(JsonValue.Parse("{\"gpId\":\"p9\",\"name\":\"Thane\",\"level\":44,\"arenaRank\":7,\"battleCombat\":9400,\"icon\":20001}"));
		Assert.Equal("Thane", Text("arena_opponentname_label"));
		Assert.Equal("44", Text("arena_opponentlevel_label"));
		Assert.Equal("9400", Text("arena_opponentcombatpowervalue_label"));
		Assert.Equal("arena_main_opponent_fightbtn", Text("arena_opponentconfirm_label"));
		Assert.Equal("20001", FindActive("arena_opponenticon_sprite").GetComponent<UISprite>().spriteName);
		Click("arena_opponentconfirm_btn");
		Assert.Equal("7", Text("arena_embattle_targetrank_label"));
		Assert.Equal("p9", card.GetTargetGpId());
	}

	[Fact]
	public void OpponentSlotLoadsItsDragonWithTheTopThreeBaseAndChallengesOthersOnly()
	{
		LogIn();
		GameObject slot = Object.Instantiate(Resources.Load<GameObject>("ArenaModelItem"));
		ArenaModelController model = BaseBehavior.GetControllerObj<ArenaModelController>(slot);
		model.Init(new ArenaController(), JsonValue.Parse("{\"gpId\":\"p2\",\"arenaRank\":2,\"name\":\"Corvin\",\"battleCombat\":13900,\"dragonId\":8}"));
		slot.GetComponent<LSharpBehavior>().StartCoroutine(model.SetDragonModel());
		FrameLoop.Frames(5);
		Assert.Equal("Corvin", Text("arena_opponentname_label"));
		Assert.Equal("di_paiming_lan", FindActive("lucky_sprite_bg").GetComponent<UISprite>().spriteName);
		Assert.Null(FindActive("arena_model_lucky_tip"));
		GameObject dragon = FindActive("charactor_8");
		Assert.Same(FindActive("arena_model_parent").transform, dragon.transform.parent);
		Assert.Equal(LayerMask.NameToLayer("UI"), dragon.layer);
		Assert.Same(FindActive("arena_effect_parent").transform, FindActive("arena_model_effect_2").transform.parent);
		model.OnClickModel();
		Assert.Equal("2", Text("arena_embattle_targetrank_label"));
		model.Init(new ArenaController(), JsonValue.Parse("{\"gpId\":\"p1\",\"arenaRank\":5}"));
		Assert.Equal("di_paiming_zi", FindActive("lucky_sprite_bg").GetComponent<UISprite>().spriteName);
		model.OnClickModel();
		Assert.Equal("arena_battle_self_tip", Text("weak_tip_label"));
	}

	[Fact]
	public void OwnSlotShowsThePlayerAndLoadsTheDressedHero()
	{
		LogIn();
		GameObject slot = Object.Instantiate(Resources.Load<GameObject>("ArenaModelItem"));
		ArenaModelController model = BaseBehavior.GetControllerObj<ArenaModelController>(slot);
		model.Init(new ArenaController(), null);
		Assert.Equal("5", Text("arena_opponentrankvalue_label"));
		Assert.Equal("8800", Text("arena_opponent_power_value_label"));
		Assert.Equal("di_paiming_zi", FindActive("lucky_sprite_bg").GetComponent<UISprite>().spriteName);
		Assert.NotNull(FindActive("arena_model_lucky_tip"));
		slot.GetComponent<LSharpBehavior>().StartCoroutine(model.SetDragonModel());
		FrameLoop.Frames(5);
		Assert.NotNull(FindActive("charactor_1").transform.Find("equipment_3101"));
		Assert.Same(FindActive("shadowObj").GetComponent<UIWidget>(), FindActive("denglurenw_effect").GetComponent<WidgetRenderQueueModifier>().widget);
		Assert.Equal(0, FindActive("arena_effect_parent").transform.childCount);
		model.OnClickModel();
		Assert.Null(FindActive("weak_tip_label"));
		Assert.Null(FindActive("ArenaEmbattlePanel"));
	}
}
