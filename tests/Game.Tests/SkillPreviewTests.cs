/*
 * Loads the BattlePlayerScene prefab to get the battle view model, then checks two players of
 * skills on it. The preview casts one skill per step, hides its cast button until the cast ends
 * and rebuilds the field on preview_next. The editor loads skill prefabs from the test data folder
 * and replays a cast event that it receives by broadcast, using its own copy of the skill.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SkillPreviewTests : EngineTest
{
	static TBDPlayerModel Scene()
	{
		Object.Instantiate(Resources.Load<GameObject>("BattlePlayerScene"));
		return TBDPlayerModel.GetInstance();
	}

	[Fact]
	public void ThePreviewCastsItsSkillWithTheTargetsStatesThenNextShowsTheNextSkill()
	{
		TBDPlayerModel model = Scene();
		NewObject("preview", typeof(PreviewBattle));
		FrameLoop.Frame();
		Assert.Equal("70001 attack", Text("preview_name"));
		Assert.Equal("Model70001", model.GetViewAgent(0).GetPlayerObj().name);
		TBDViewAgent target = model.GetViewAgent(101);

		// The cast on 100 (not on the field) lands on 101, which gets the before state (buff 301) and the after state (dies).
		Click("preview_cast");
		// The cast button is hidden while the cast runs and returns at the end; the loop waits for
		// that for up to 500 frames.
		Assert.Null(FindActive("preview_cast"));
		FrameLoop.Run(0.2f);
		Assert.NotNull(target.buffRoot.transform.Find("TBDBuffLoop301(Clone)"));
		for (int i = 0; FindActive("preview_cast") == null; i++)
		{
			Assert.True(i < 500, "the cast never ends");
			FrameLoop.Frame();
		}
		Assert.True(target.IsDead());
		// The hp label keeps a leading space and shows only 6 taken from 50000000, even though the
		// target is dead.
		Assert.Equal(" 49999994/50000000", target.hpLabel.text);
		Assert.False(model.GetViewAgent(104).IsDead());

		// Next rebuilds the field: the caster model becomes 10002, agent 104 is gone and agent 100
		// is placed.
		Click("preview_next");
		Assert.Equal("10002 skill", Text("preview_name"));
		Assert.Equal("Model10002", model.GetViewAgent(0).GetPlayerObj().name);
		Assert.Null(model.GetViewAgent(104));
		Assert.NotNull(model.GetViewAgent(100));
	}

	[Fact]
	public void TheEditorReplaysTheCastItIsSentWithItsOwnCopyOfTheSkill()
	{
		TBDPlayerModel model = Scene();
		EditorSkillOnPlaying editor = NewObject("editor", typeof(EditorSkillOnPlaying)).GetComponent<EditorSkillOnPlaying>();
		// This relative path points the editor at the test data folder for its skill prefabs.
		editor.SKILL_PREFAB_PATH = "../../tests/Game.Tests/data/";
		// Skill 100021 is registered for character 10002 before the battle starts.
		editor.AddSkillObj(new[] { 100021 }, 10002);
		model.StartBattle(JsonValue.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "..", "tests", "Game.Tests", "data", "battle_view.json"))));
		FrameLoop.Run(3);
		Assert.Equal("guard 1300/1300", model.GetViewAgent(100).hpLabel.text);

		// The event sets the hp to 1100 along with an offset of -200, which matches 1300 - 200 on
		// the guard.
		TBSkillEvent cast = new TBSkillEvent(4, TBEventType.attack, 100021);
		cast.SetTarget(100);
		cast.SetHpOffset(-200);
		cast.SetHp(1100);
		EventNotificationCenter.GetInstance().Broadcast("event_skilleditor_cast_skill", cast);
		// The edited child shows that the caster plays the editor's copy of the skill.
		Assert.NotNull(model.GetViewAgent(4).transform.Find("TBDSkill100021(Clone)/edited"));
		FrameLoop.Run(1);
		Assert.Equal("guard 1100/1300", model.GetViewAgent(100).hpLabel.text);
	}
}
