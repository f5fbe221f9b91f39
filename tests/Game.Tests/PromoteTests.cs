/*
 * Checks the promote list in two ways: by starting the game straight into the promote panel and
 * reading which rows show which parts, and by building single promote items by hand over manager
 * state that is set directly. The second test shares one PromoteController across every item, so
 * the order of the taps decides which id it reports as current. The managers are filled before any
 * item is built, so that items see the tips, team and hero data when they are set up.
 */
using System.Linq;
using Base;
using UnityEngine;
using Xunit;

public class PromoteTests : EngineTest
{
	[Fact]
	public void PromotePanelFromTheStartListsTheHeroAndEachEidolonAndSelectsTheTappedOne()
	{
		StartGame("{\"hero\":{\"charactorId\":1},\"eidolons\":[{\"eidolonId\":70002},{\"eidolonId\":70001}],"
			+ "\"eidolonTips\":{\"promote\":[1,70002]},\"embattle\":{\"attackTeam\":[]}}", "MainScene", "PromotePanel");
		Transform list = FindActive("promote_item_grid").transform;
		// Rows joins, in child order, the names of the rows whose given child is active, so a
		// result like "0,70002" reads as the hero row and one eidolon row.
		string Rows(string child) => string.Join(",", list.Cast<Transform>()
			.Where(t => t.Find(child).gameObject.activeSelf).Select(t => t.name));
		// The hero row is named 0 and comes first, and the eidolons follow in ascending id even
		// though the save lists 70002 before 70001.
		Assert.Equal("0,70001,70002", Rows("EidolonObj"));
		// Before any tap, the hero row is the only one highlighted.
		Assert.Equal("0", Rows("eidolon_list_item_bg_selected"));
		Assert.Equal("0,70002", Rows("EidolonObj/awake_tip_icon"));
		Assert.Equal("", Rows("noneIcon"));
		// Tapping a row by its name moves the highlight to that row alone.
		Click("70001");
		Assert.Equal("70001", Rows("eidolon_list_item_bg_selected"));
	}

	[Fact]
	public void PromoteItemShowsAnEidolonTheHeroOrAPlaceholderFollowsItsTipAndChoosesOnATap()
	{
		// 70001 is owned, is in the attack team and is tipped; 70009 is tipped but is not in the
		// eidolon manager.
		HeroManager.GetInstance().Init(JsonValue.Parse("{\"charactorId\":1,\"level\":30,\"star\":2}"));
		EidolonManager.GetInstance().Init(JsonValue.Parse("[{\"eidolonId\":70001,\"level\":20,\"star\":3,\"runes\":{\"1\":10}}]"));
		EidolonTipManager.GetInstance().Init(JsonValue.Parse("{\"promote\":[70001,70009]}"));
		EmbattleManager.GetInstance().Init(JsonValue.Parse("{\"attackTeam\":[70001]}"));
		// Every item below shares this one controller, so each OnClick changes the id it reports.
		PromoteController promote = BaseBehavior.GetControllerObj<PromoteController>(new GameObject("promote"));
		EidolonInfo owned = EidolonManager.GetInstance().GetEidolonInfoMapByEidolonID(70001);
		// 70001 is made current before its item is built; that item then starts toggled on and
		// highlighted, while the hero item built later does not.
		promote.RefreshEidolonModleText(owned);

		Transform eidolon = AssetBundleLoad.Instance.CreateGameObject("PromoteItem").transform;
		eidolon.gameObject.GetControllerObj<PromoteItemController>().InitE(owned, promote);
		Assert.Equal("70001", eidolon.name);
		Assert.True(eidolon.GetComponent<UIToggle>().value);
		Assert.True(eidolon.Find("eidolon_list_item_bg_selected").gameObject.activeSelf);
		Assert.True(eidolon.Find("EidolonObj/up_obj").gameObject.activeSelf);
		Assert.True(eidolon.Find("EidolonObj/awake_tip_icon").gameObject.activeSelf);
		// The three stars match star 3 in the eidolon data.
		Assert.Equal("★★★", eidolon.Find("EidolonObj/awake_eidolon_star_item").GetComponent<UILabel>().text);
		Assert.Equal("70001", eidolon.Find("EidolonObj/awake_Icon_parent/Sprite").GetComponent<UISprite>().spriteName);
		// The broadcast carries an id and a flag; the item with that id sets its tip icon from the
		// flag, as the hero item with id 1 shows below.
		EventNotificationCenter.GetInstance().Broadcast("eidolon_is_can_promote", 70001, false);
		Assert.False(eidolon.Find("EidolonObj/awake_tip_icon").gameObject.activeSelf);

		Transform hero = AssetBundleLoad.Instance.CreateGameObject("PromoteItem").transform;
		hero.gameObject.GetControllerObj<PromoteItemController>().InitH(HeroManager.GetInstance().GetHeroInfo(), promote);
		Assert.Equal("0", hero.name);
		Assert.False(hero.Find("eidolon_list_item_bg_selected").gameObject.activeSelf);
		Assert.Equal("30", hero.Find("EidolonObj/awake_eidolon_item_level").GetComponent<UILabel>().text);
		Assert.False(hero.Find("EidolonObj/awake_tip_icon").gameObject.activeSelf);
		EventNotificationCenter.GetInstance().Broadcast("eidolon_is_can_promote", 1, true);
		Assert.True(hero.Find("EidolonObj/awake_tip_icon").gameObject.activeSelf);
		// SendMessage runs the OnClick handler, which makes the hero's character id 1 the shared
		// controller's current id.
		hero.gameObject.SendMessage("OnClick");
		Assert.Equal(1, promote.GetCurEidolonId());
		eidolon.gameObject.SendMessage("OnClick");
		Assert.Equal(70001, promote.GetCurEidolonId());

		// 70009 is in the promote tips but not in the manager, and its item still shows no tip
		// icon.
		EidolonInfo unowned = new EidolonInfo();
		unowned.Init(JsonValue.Parse("{\"eidolonId\":70009}"));
		Transform other = AssetBundleLoad.Instance.CreateGameObject("PromoteItem").transform;
		other.gameObject.GetControllerObj<PromoteItemController>().InitE(unowned, promote);
		Assert.False(other.Find("EidolonObj/awake_tip_icon").gameObject.activeSelf);

		Transform empty = AssetBundleLoad.Instance.CreateGameObject("PromoteItem").transform;
		// A null eidolon gives a placeholder item named 9999 with EidolonObj hidden; tapping it
		// leaves the current id at 70001.
		empty.gameObject.GetControllerObj<PromoteItemController>().InitE(null, promote);
		Assert.Equal("9999", empty.name);
		Assert.False(empty.Find("EidolonObj").gameObject.activeSelf);
		empty.gameObject.SendMessage("OnClick");
		Assert.Equal(70001, promote.GetCurEidolonId());
	}
}
