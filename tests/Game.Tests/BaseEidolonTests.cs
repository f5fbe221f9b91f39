/*
 * Drives the base's companion screens from a login built on the Player JSON and checks what they
 * show: the friend chat tip and its repeating animation, the three lineup slots with their tip and
 * up icons, the dispatch list of one building with its row order and its two-place cap, and the
 * dispatch detail's gain for each kind of building. Every test starts with Login, so the managers
 * hold that player before any panel is made. Rows and slots are found by the names of active
 * objects, so the assertions depend on those names as they stand.
 */
using System.Linq;
using Base;
using UnityEngine;
using Xunit;

/// <summary>The friend tip, the lineup slots and the dispatch of companions, on a login with several
/// companions: free, guarding a gold mine (g1), a shrine (s1), a Macrotia relic (m1) or a gone building.</summary>
public class BaseEidolonTests : EngineTest
{
	/// <summary>
	/// The fields of the login reply without the outer braces, which Login adds. 70001 and 70002
	/// fill the first two attack slots and the third is 0, an empty slot. 70001 is listed under
	/// promote tips. The three units match the guard ids g1, s1 and m1, while 70006 guards "gone",
	/// which matches no unit. The one friend carries isRed true.
	/// </summary>
	const string Player = """
		"player":{"gpId":"p1","vipLevel":2},
		"eidolons":[
		 {"eidolonId":70001,"level":20,"star":3,"runeLv":1,"guardBuildingId":""},
		 {"eidolonId":70002,"level":60,"star":4,"runeLv":2,"exp":100,"nextExp":100,"guardBuildingId":"g1"},
		 {"eidolonId":70003,"level":12,"star":5,"guardBuildingId":""},
		 {"eidolonId":70004,"level":35,"star":2,"guardBuildingId":"s1"},
		 {"eidolonId":70005,"level":50,"star":1,"guardBuildingId":"m1"},
		 {"eidolonId":70006,"level":55,"star":6,"guardBuildingId":"gone"}],
		"eidolonTips":{"promote":[70001]},
		"embattle":{"attackTeam":[70001,70002,0]},
		"units":[{"unitId":"g1","unitType":"86104","extraName":" 1","extra":{"rate":1200}},
		 {"unitId":"s1","unitType":"86108","extra":{}},
		 {"unitId":"m1","unitType":"86106","extra":{"rate":25000}}],
		"friends":[{"gpId":"p2","name":"Ann","icon":1,"level":9,"isRed":true}]
		""";

	/// <summary>
	/// Answers the login request with Player, creates the GameManager and runs two frames before a
	/// test reads any manager or panel.
	/// </summary>
	static void Login()
	{
		Reply((int)NetType.CG_REQ_LOGIN, "{" + Player + "}");
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frames(2);
	}

	static bool Active(string name)
	{
		return FindActive(name) != null;
	}

	/// <summary>
	/// Whether a dispatch row's toggle sprite is on. It reads the row through FindActive, so the
	/// row must be active or the call throws on null.
	/// </summary>
	static bool Ticked(string row)
	{
		return FindActive(row).transform.Find("Macrotia_eidolon_list_item_child_obj/Macrotia_eidolon_list_toggle_sprite").gameObject.activeSelf;
	}

	[Fact]
	public void FriendTipShowsOnItsEventAndReplaysEverySixSecondsWhileShown()
	{
		Login();
		// Right after login a new tip is already playing its weak-tip animation.
		GameObject tip = Object.Instantiate(Resources.Load<GameObject>("friend_tip"));
		Animation anim = tip.GetComponent<FriendTipCtr>().mWeakTipPanel.GetComponent<Animation>();
		Assert.True(anim.isPlaying);
		// The event's bool sets whether the tip object is active.
		EventNotificationCenter.GetInstance().Broadcast("friend_chat_tip", false);
		Assert.False(tip.activeSelf);
		EventNotificationCenter.GetInstance().Broadcast("friend_chat_tip", true);
		Assert.True(tip.activeSelf);
		// At 6.5 s the animation is playing again, past the six-second mark.
		FrameLoop.Run(6.5f);
		Assert.True(anim.isPlaying);
		FrameLoop.Run(2f);
		// This is at 8.5 s: a second show event does not start the animation. It is playing again
		// by 12.5 s, after the next six-second mark at 12 s.
		EventNotificationCenter.GetInstance().Broadcast("friend_chat_tip", true);
		Assert.False(anim.isPlaying);
		FrameLoop.Run(4f);
		Assert.True(anim.isPlaying);

		// With empty friend chat data, a newly made tip starts inactive.
		FriendChatDataManager.GetInstance().Init(JsonValue.Parse("[]"));
		Assert.False(Object.Instantiate(Resources.Load<GameObject>("friend_tip")).activeSelf);
	}

	[Fact]
	public void LineupSlotsShowTheTeamFollowTheTipsAndOpenTheHandBookWhenEmpty()
	{
		Login();
		LineupPanelController lineup = LineupPanelController.Create();
		FrameLoop.Frames(2);
		// Slot 2 holds the 0 of attackTeam, so it is the empty one.
		GameObject first = FindActive("lineup_slot0"), second = FindActive("lineup_slot1"), empty = FindActive("lineup_slot2");
		// 70001 has star 3, shown as three star characters.
		Assert.Equal("★★★", first.transform.Find("star_label").GetComponent<UILabel>().text);
		Assert.Equal("70002", second.transform.Find("icon_parent/icon").GetComponent<UISprite>().spriteName);
		// Slot 0's companion, 70001, is in the promote tips and shows its tip icon. Slot 1's
		// companion, 70002, has no tip.
		Assert.True(first.transform.Find("tip_icon").gameObject.activeSelf);
		Assert.False(second.transform.Find("tip_icon").gameObject.activeSelf);
		// 70002, whose exp of 100 equals its nextExp, shows the up icon.
		Assert.True(second.transform.Find("up_icon").gameObject.activeSelf);
		// An empty slot shows the tip icon but neither the icon background nor the up icon.
		Assert.True(empty.transform.Find("tip_icon").gameObject.activeSelf);
		Assert.False(empty.transform.Find("icon_bg").gameObject.activeSelf);
		Assert.False(empty.transform.Find("up_icon").gameObject.activeSelf);

		// Tip events carry a companion id and an on/off flag. An equip tip turns slot 1's icon on,
		// and a false promote tip turns slot 0's icon off.
		EventNotificationCenter.GetInstance().Broadcast("equip_tip", 70002, true);
		EventNotificationCenter.GetInstance().Broadcast("eidolon_is_can_promote", 70001, false);
		Assert.True(second.transform.Find("tip_icon").gameObject.activeSelf);
		Assert.False(first.transform.Find("tip_icon").gameObject.activeSelf);

		// A filled slot names its companion with the item_<id>_name key and leaves the handbook
		// closed.
		Click("lineup_slot1");
		Assert.Equal("item_70002_name", Text("lineup_eidolon_name"));
		Assert.False(Active("EidolonHandBookPanel"));
		// The empty slot opens the handbook and leaves the lineup panel with isResume false.
		Click("lineup_slot2");
		Assert.False(lineup.isResume);
		Assert.True(Active("EidolonHandBookPanel"));
	}

	[Fact]
	public void DispatchRowsTakeTheirStatesStayWithinTheMostAndRecallABusyCompanion()
	{
		Login();
		// The list opens for m1, which 70005 already guards, so one of the two places is taken.
		EidolonListBaseController.Create("m1");
		Assert.Equal("Dispatched 1/2", Text("dispatch_num_label"));
		// a: dispatched here, b: free, c: busy (the one at a gone building is shown free); then the level and star gaps
		foreach (string row in new[] { "b403", "c002", "b481", "c254", "a105", "c050" })
			Assert.True(Active(row), row);
		Assert.False(Active("dispatch_no_eidolon_tip"));
		// Rows are laid out 100 units apart downward from 0: the a row first, then the b rows,
		// then the c rows.
		Assert.Equal(["a105 0", "b403 -100", "b481 -200", "c002 -300", "c050 -400", "c254 -500"],
			FindActive("dispatch_eidolon_grid").transform.Cast<Transform>().Select(t => t.name + " " + t.localPosition.y));
		// This row sits among the c rows but shows no busy icon.
		Assert.False(FindActive("c050").transform.Find("Macrotia_eidolon_list_item_child_obj/Macrotia_eidolon_busy_icon_sprite").gameObject.activeSelf);

		// Ticking one free companion fills the second place.
		Click("b403");
		Assert.Equal("Dispatched 2/2", Text("dispatch_num_label"));
		// At the cap, clicks on b481 and c050 tick nothing and the count stays 2/2.
		Click("b481");
		Click("c050");
		Assert.Equal("Dispatched 2/2", Text("dispatch_num_label"));
		Assert.False(Ticked("b481") || Ticked("c050"));
		// Unticking a105 frees a place, which b481 then takes, so the count is back at 2/2.
		Click("a105");
		Click("b481");
		Assert.Equal("Dispatched 2/2", Text("dispatch_num_label"));
		Assert.True(Ticked("b481"));
		Assert.False(Ticked("a105"));

		// A busy row opens the detail for its companion, 70004, who guards s1.
		Click("c254");
		Assert.Equal("item_70004_name", Text("eidolon_title_lab"));
		// The reply for request 21114 is set before the cancel click. It returns the companion
		// with no guard building and gives s1 a rate of 7.
		Reply(21114, """{"sc":0,"eidolon":{"eidolonId":70004,"level":35,"star":2,"guardBuildingId":""},"extra":{"rate":7}}""");
		Click("cancel_dispatch");
		// One frame lets the reply be handled. The last request sent is 21114 with only the
		// companion id.
		FrameLoop.Frame();
		Assert.Equal("21114 {\"eidolonId\":70004}", GameServer.requests[^1]);
		// The row is listed again as b254, the detail closes, and both managers hold the reply's
		// values.
		Assert.True(Active("b254"));
		Assert.False(Active("eidolon_disdetail_obj"));
		Assert.Equal("", EidolonManager.GetInstance().GetEidolonInfoMapByEidolonID(70004).GetGuardBuildingId());
		Assert.Equal(7, UnitManager.GetInstance().GetUnitInfo("s1").GetExtraJson().Get("rate").GetInt());
	}

	[Fact]
	public void DispatchDetailShowsTheGainOfEachKindOfBuilding()
	{
		Login();
		// The detail hangs under a bare parent, and each RefreshInfo redraws it for one
		// companion's building.
		DispatchEidolonDetail detail = DispatchEidolonDetail.Create(new GameObject("detail parent"));
		detail.RefreshInfo(70002);
		// Gold mine g1: the building name key followed by the unit's extraName " 1".
		Assert.Equal("building_86104_name 1", Text("dispatch_dressVal"));
		Assert.Equal("gold_gain_rate", Text("gain_desc"));
		// The unit's rate of 1200 is shown as gold an hour.
		Assert.Equal("1200 gold an hour", Text("gain_val"));
		detail.RefreshInfo(70004);
		// Shrine s1 shows 50 even though its extra holds no rate.
		Assert.Equal("shrine_get_exp_text", Text("gain_desc"));
		Assert.Equal("50", Text("gain_val"));
		detail.RefreshInfo(70005);
		// Relic m1's rate of 25000 is shown as 2 a day.
		Assert.Equal("Macrotia_cur_get_vate_label", Text("gain_desc"));
		Assert.Equal("2 a day", Text("gain_val"));
		Assert.Equal("70005", FindActive("EidolonIconBg(Clone)").GetComponent<KnapsackIconView>().icon_.spriteName);
		// After three refreshes the photo holds one icon, the last companion's, so each refresh
		// replaces the icon before it.
		Assert.Single(FindActive("eidolon_photo_bg").GetComponentsInChildren<KnapsackIconView>());
	}
}
