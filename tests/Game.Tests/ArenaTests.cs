/*
 * These tests cover the arena rank list, the defence-team view of a ranked player, the arena
 * screen with its opponent cards, and the model slots. LogIn feeds a login reply with the player's
 * arena data and a 21303 rank list, sets the launch arguments and runs five frames. Shown and
 * Label find a descendant by name under a row, so each row is checked on its own. Assertions
 * compare label texts, sprite names, tree positions and GameServer.requests.
 */
using Base;
using UnityEngine;
using Xunit;

public class ArenaTests : EngineTest
{
	static void LogIn(params string[] launchArgs)
	{
		// The player p1 (Rowan) is rank 5 with top rank 2, and 5 is among luckyRanks. There are
		// two opponents: Corvin at rank 3 with connectId 30001, and the player's own entry at rank
		// 5.
		Reply((int)NetType.CG_REQ_LOGIN, "{\"player\":{\"gpId\":\"p1\"},\"hero\":{\"charactorId\":1,\"level\":30,\"equipmentIds\":[3101]},"
			+ "\"arena\":{\"rank\":5,\"topRank\":2,\"name\":\"Rowan\",\"combatPower\":8800,\"luckyRanks\":[5],\"opponents\":[{\"gpId\":\"p3\",\"name\":\"Corvin\","
			+ "\"level\":52,\"icon\":7,\"arenaRank\":3,\"battleCombat\":13900,\"connectId\":30001},{\"gpId\":\"p1\",\"name\":\"Rowan\",\"arenaRank\":5}]}}");
		// Ranks 1, 2, 3 and 7. Only ranks 1 and 7 carry a name, level and power.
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

	static string Label(Transform root, string name)
	{
		return FindObjBJUtility.FindChild(root.gameObject, name).GetComponent<UILabel>().text;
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
		// The list holds five children, with the four rank rows at indices 1 to 4.
		GameObject first = list.GetChild(1).gameObject, third = list.GetChild(3).gameObject, fourth = list.GetChild(4).gameObject;
		Assert.Equal(5, list.childCount);
		// Ranks 1 and 3 show a medal label instead of the number. Rank 7 shows its number in
		// arena_rankvalue_label1.
		Assert.True(Shown(first, "arena_rank_level_first_label"));
		Assert.False(Shown(first, "arena_rankvalue_label"));
		Assert.True(Shown(third, "arena_rank_level_third_label"));
		Assert.False(Shown(fourth, "arena_rank_level_first_label") || Shown(fourth, "arena_rank_level_third_label"));
		Assert.Equal("7", Label(fourth.transform, "arena_rankvalue_label1"));
		Assert.Equal("Thane", Label(fourth.transform, "arena_rankname_label"));
		Assert.Equal("9400", Label(fourth.transform, "arena_rank_powervalue_label"));
		// Calling Init again with rank 1 data on the third row switches it from the third-place
		// medal to the first. A row is redrawn, not rebuilt.
		BaseBehavior.GetControllerObj<ArenaRankItem>(third).Init(JsonValue.Parse("{\"gpId\":\"a\",\"arenaRank\":1}"), null);
		Assert.True(Shown(third, "arena_rank_level_first_label"));
		Assert.False(Shown(third, "arena_rank_level_third_label"));
		Assert.Equal("arena_rank_power:", Text("arena_rank_power_label"));
		Assert.Null(FindActive("ArenaRankMenu"));
		Click("arena_detail_menu_btn");
		Assert.NotNull(FindActive("ArenaRankMenu"));
	}

	[Fact]
	public void EachLookAtARowShowsThatPlayersDefenceTeamInSixSlotsUntilClosed()
	{
		LogIn("MainScene", "ArenaRankPanel");
		// Here targetTeam is a JSON string holding the list. At the second look it is a plain
		// array, and both must fill the grid.
		Reply(21304, "{\"targetInfo\":{\"icon\":\"head_2\",\"level\":58,\"name\":\"Ysolde\"},\"targetTeam\":\"[70001,70003]\","
			+ "\"enemyInfo\":{\"70001\":{\"level\":40,\"runeLv\":2},\"70003\":{\"level\":35}}}");
		Click("arena_detail_menu_btn");
		Click("arena_rankmenu_detail_btn");
		FrameLoop.Frame();
		Assert.Contains("21304 {\"gpId\":\"a\",\"infoType\":0}", GameServer.requests);
		Assert.Null(FindActive("ArenaRankMenu"));
		Transform detail = FindActive("arena_heroinfodetail_go(Clone)").transform;
		Assert.Equal("Ysolde", Label(detail, "arena_heroinfoname_label"));
		Assert.Equal("58", Label(detail, "arena_heroinfolevelvalue_label"));
		Assert.Equal("head_2", detail.Find("arena_heroinfoIcon_sprite").GetComponent<UISprite>().spriteName);
		Transform grid = detail.Find("arena_defendembattle_grid");
		// The grid always has six slots. Only slots 0 and 1 get heroes here, so slot 2's icon
		// stays empty.
		Assert.Equal(6, grid.childCount);
		Assert.Equal("70003", grid.GetChild(1).GetComponentInChildren<KnapsackIconView>().icon_.spriteName);
		Assert.Equal("35", Label(grid.GetChild(1), "arena_eidolonitem_level_label"));
		Assert.Equal("", grid.GetChild(2).GetComponentInChildren<KnapsackIconView>().icon_.spriteName);
		Reply(21304, "{\"targetInfo\":{\"name\":\"Thane\"},\"targetTeam\":[70004],\"enemyInfo\":{\"70004\":{\"level\":9}}}");
		// The fourth row (rank 7, gpId d) has its own button of the same name, so that button is
		// clicked directly.
		FindObjBJUtility.FindChild(FindActive("arena_content_endlessview").transform.GetChild(4).gameObject, "arena_detail_menu_btn").SendMessage("OnClick");
		Click("arena_rankmenu_detail_btn");
		FrameLoop.Frames(2);
		Assert.Contains("21304 {\"gpId\":\"d\",\"infoType\":0}", GameServer.requests);
		detail = FindActive("arena_heroinfodetail_go(Clone)").transform;
		Assert.Equal("Thane", Label(detail, "arena_heroinfoname_label"));
		grid = detail.Find("arena_defendembattle_grid");
		// The second look reuses the detail view. It still has six slots, now with 70004 at level
		// 9 in slot 0.
		Assert.Equal(6, grid.childCount);
		Assert.Equal("9", Label(grid.GetChild(0), "arena_eidolonitem_level_label"));
		detail.Find("arena_heroinfodetail_close_btn").gameObject.SendMessage("OnClick");
		// Closing hides the view rather than destroying it.
		Assert.False(detail.gameObject.activeSelf);
	}

	[Fact]
	public void ArenaScreenShowsThePlayerAndTheOpponentsWhoseCardsAndSlotsOpenTheChallenge()
	{
		LogIn("MainScene", "ArenaPanel");
		Assert.Equal("Rowan", Text("arena_opponentname_label"));
		// The first slot shows Corvin's model, named after his connectId 30001.
		Assert.NotNull(FindActive("arena_model_slot1").transform.Find("arena_model_parent/charactor_30001"));
		Transform cards = FindActive("arena_opponent_grid").transform;
		Assert.Equal(2, cards.childCount);
		Assert.Equal("Corvin", Label(cards.GetChild(0), "arena_opponentname_label"));
		Assert.Equal("13900", Label(cards.GetChild(0), "arena_opponentcombatpowervalue_label"));
		// The second card is the player's own entry, rank 5.
		Assert.Equal("5", Label(cards.GetChild(1), "arena_opponentrankvalue_label"));
		// The player's own slot refuses a challenge with a tip and opens no panel. Corvin's slot
		// opens it with target rank 3.
		Click("arena_model_slot2");
		Assert.Equal("arena_battle_self_tip", Text("weak_tip_label"));
		Assert.Null(FindActive("ArenaEmbattlePanel"));
		Click("arena_model_slot1");
		Assert.Equal("3", Text("arena_embattle_targetrank_label"));
		Object.DestroyImmediate(FindActive("ArenaEmbattlePanel"));
		// Once the panel is gone, the first card's confirm button opens it again with the same
		// target.
		Click("arena_opponentconfirm_btn");
		Assert.Equal("3", Text("arena_embattle_targetrank_label"));
	}

	[Fact]
	public void OpponentSlotLoadsItsDragonWithTheTopThreeBaseAndMarksThePlayersEntry()
	{
		LogIn();
		GameObject slot = Object.Instantiate(Resources.Load<GameObject>("ArenaModelItem"));
		ArenaModelController model = BaseBehavior.GetControllerObj<ArenaModelController>(slot);
		// Rank 2 gets the blue base and no lucky tip, since 2 is not among luckyRanks. dragonId 8
		// gives the model charactor_8.
		model.Init(null, JsonValue.Parse("{\"gpId\":\"p2\",\"arenaRank\":2,\"name\":\"Corvin\",\"battleCombat\":13900,\"dragonId\":8}"));
		// SetDragonModel is a coroutine, so it is run on the slot's LSharpBehavior and given five
		// frames to finish.
		slot.GetComponent<LSharpBehavior>().StartCoroutine(model.SetDragonModel());
		FrameLoop.Frames(5);
		Assert.Equal("Corvin", Text("arena_opponentname_label"));
		Assert.Equal("di_paiming_lan", FindActive("lucky_sprite_bg").GetComponent<UISprite>().spriteName);
		Assert.Null(FindActive("arena_model_lucky_tip"));
		GameObject dragon = FindActive("charactor_8");
		Assert.Same(FindActive("arena_model_parent").transform, dragon.transform.parent);
		Assert.Equal(LayerMask.NameToLayer("UI"), dragon.layer);
		// Rank 2 is in the top three, so its effect 2 goes under the effect parent.
		Assert.Same(FindActive("arena_effect_parent").transform, FindActive("arena_model_effect_2").transform.parent);
		// Calling Init again with the player's own gpId changes the base to the player's colour.
		model.Init(null, JsonValue.Parse("{\"gpId\":\"p1\",\"arenaRank\":5}"));
		Assert.Equal("di_paiming_zi", FindActive("lucky_sprite_bg").GetComponent<UISprite>().spriteName);
	}

	[Fact]
	public void OwnSlotShowsThePlayerAndLoadsTheDressedHero()
	{
		LogIn();
		GameObject slot = Object.Instantiate(Resources.Load<GameObject>("ArenaModelItem"));
		ArenaModelController model = BaseBehavior.GetControllerObj<ArenaModelController>(slot);
		// Null data makes the slot show the player from the login: rank 5, power 8800 and the
		// lucky tip, since rank 5 is listed as lucky.
		model.Init(null, null);
		Assert.Equal("5", Text("arena_opponentrankvalue_label"));
		Assert.Equal("8800", Text("arena_opponent_power_value_label"));
		Assert.Equal("di_paiming_zi", FindActive("lucky_sprite_bg").GetComponent<UISprite>().spriteName);
		Assert.NotNull(FindActive("arena_model_lucky_tip"));
		slot.GetComponent<LSharpBehavior>().StartCoroutine(model.SetDragonModel());
		FrameLoop.Frames(5);
		// The hero model comes from charactorId 1 and is dressed with the login's equipment 3101.
		Assert.NotNull(FindActive("charactor_1").transform.Find("equipment_3101"));
		Assert.Same(FindActive("shadowObj").GetComponent<UIWidget>(), FindActive("denglurenw_effect").GetComponent<WidgetRenderQueueModifier>().widget);
		// Rank 5 is outside the top three, so no effect is added.
		Assert.Equal(0, FindActive("arena_effect_parent").transform.childCount);
		// Clicking one's own model gives no tip and opens no challenge.
		model.OnClickModel();
		Assert.Null(FindActive("weak_tip_label"));
		Assert.Null(FindActive("ArenaEmbattlePanel"));
	}
}
