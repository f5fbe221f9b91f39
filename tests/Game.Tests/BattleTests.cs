/*
 * Tests the turn-based battle logic without any view: a chain of battles read from a data file, a
 * replay of that chain from its logs, the broadcast of the session settings, and small hand-built
 * battles for target choice, attached skills, buffs, cooldowns and a skill level's cost. Start
 * follows the game's order: the context parses the JSON, the random generator is seeded from the
 * context, and then the wrapper is made. RunChain plays turns until a battle ends and moves on
 * while the wrapper gives a next battle. NewBattle and Team build battles from short position, hp
 * and attack strings, with auto play off and fixed seeds so results repeat.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class BattleTests : EngineTest
{
	/// <summary>
	/// Reads a file from tests/Game.Tests/data, reached by going up one folder from the streaming
	/// assets path.
	/// </summary>
	static JsonValue Load(string name)
	{
		return JsonValue.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "..", "tests", "Game.Tests", "data", name)));
	}

	/// <summary>What the game does with the server's battle JSON: the session, the seeds, the chain.</summary>
	static TBLogicBattleWrap Start(JsonValue json)
	{
		// Create runs first because both seeds are read from the context.
		TBBattleContext context = TBBattleContext.GetInstance();
		context.Create(json);
		TBBattleRandGenerator.GetInstance().Init(context.GetBattleSeed(), context.GetAIBattleSeed());
		return new TBLogicBattleWrap();
	}

	/// <summary>Each battle to its end, then the next one while there is one; the results in order.</summary>
	static List<int> RunChain(TBLogicBattleWrap wrap, List<string> events)
	{
		List<int> results = new List<int>();
		while (true)
		{
			// DoRealTurn returns true while the battle goes on. The empty body only runs turns
			// until the end.
			while (wrap.GetCurrentBattle().DoRealTurn())
			{
			}
			int result = wrap.GetCurrentBattle().GetBattleResult();
			results.Add(result);
			// The events are copied out as JSON text before the wrapper is told the battle ended.
			events.AddRange(wrap.GetCurrentBattle().GetEvents().ConvertAll(e => e.ToJson().ToString()));
			wrap.OnOneBattleEnd();
			// HasNextBattle decides from the result whether the chain goes on. If it says no, or
			// InitNextBattle fails, the last battle played stays the current one.
			if (!wrap.HasNextBattle(result) || !wrap.InitNextBattle(result))
				return results;
		}
	}

	[Fact]
	public void AWinAgainstTheFirstDefendersBringsTheSecond()
	{
		TBLogicBattleWrap wrap = Start(Load("battle.json"));
		// Taken before the chain runs, so the second battle can be checked to use the very same
		// attack team.
		TBLogicTeam attackers = wrap.GetCurrentBattle().GetAttackTeam();
		List<string> events = new List<string>();

		Assert.Equal(new[] { TBBattleResult.win, TBBattleResult.win }, RunChain(wrap, events));
		TBLogicBattle second = wrap.GetCurrentBattle();
		Assert.Same(attackers, second.GetAttackTeam());
		Assert.Equal(20003, second.GetDefendTeam().GetMembers()[1].GetInfo().GetModelId());
		// Two battles were played, IsWin gives 1, and no attacker died.
		Assert.Equal(new[] { 2, 1, 0 }, new[] { wrap.GetCurBattleCount(), wrap.IsWin(), wrap.GetDeadNum() });
		// One log per battle played.
		Assert.Equal(2, TBBattleContext.GetInstance().GetBattleLogs().GetLength());
		// The skills of the battle JSON all acted: suit skill, combo, revive, vampire, rebound, attached cure, fire.
		string all = string.Join("\n", events);
		foreach (string mark in new[] { "\"eventType\":3", "\"comboCount\":3", "\"isRevive\":1", "\"vampire\"", "\"reboundhurt\"", "\"attachCure\"", "\"eventType\":8" })
			Assert.Contains(mark, all);
	}

	[Fact]
	public void AReplayFromTheLogsRepeatsTheChain()
	{
		TBLogicBattleWrap wrap = Start(Load("battle.json"));
		List<string> events = new List<string>();
		List<int> results = RunChain(wrap, events);
		// The logs hold skill ids from the first run.
		Assert.Contains("skillId", TBBattleContext.GetInstance().GetBattleLogs().ToString());

		// Seeds different from the battle file's are set before the replay, yet results and events
		// come out the same. The replay therefore follows the logs, not fresh random draws.
		TBBattleRandGenerator.GetInstance().Init(12345, 678);
		wrap.ResetVideo();
		List<string> replayed = new List<string>();
		Assert.Equal(results, RunChain(wrap, replayed));
		Assert.Equal(events, replayed);
		Assert.False(TBBattleContext.GetInstance().IsAuto());
		// Replaying adds no logs, so there are still two.
		Assert.Equal(2, TBBattleContext.GetInstance().GetBattleLogs().GetLength());
	}

	[Fact]
	public void SessionSettingsAreBroadcast()
	{
		List<string> sessions = new List<string>();
		// Records every SESSION_CHANGE broadcast as JSON text.
		EventNotificationCenter.GetInstance().AddListener<JsonValue>("SESSION_CHANGE", s => sessions.Add(s.ToString()));
		TBBattleContext context = TBBattleContext.GetInstance();

		// isSpeedUp 5 is broadcast as 2, and the time scale and speed rate both become 2.
		context.Create(JsonValue.Parse("{'attacks':[{}],'defends':[{}],'session':{'isAuto':0,'isSpeedUp':5,'cameraPercentage':0.25}}"));
		Assert.Equal("{\"isAuto\":0,\"isSpeedUp\":2,\"cameraPercentage\":0.25}", sessions[0]);
		Assert.Equal(new[] { 2f, 2f, 0.25f }, new[] { Time.timeScale, context.GetSpeedRate(), CameraManager.GetInstance().GetCameraPercentage() });
		// Each setter broadcasts the whole session. SetPercentage picks up the 0.75 just set on
		// the CameraManager.
		context.SetIsAuto(true);
		context.SetSpeedup(0);
		CameraManager.GetInstance().SetCameraPercentage(0.75f);
		context.SetPercentage();
		Assert.Equal(new[] { "{\"isAuto\":1,\"isSpeedUp\":2,\"cameraPercentage\":0.25}", "{\"isAuto\":1,\"isSpeedUp\":0,\"cameraPercentage\":0.25}",
			"{\"isAuto\":1,\"isSpeedUp\":0,\"cameraPercentage\":0.75}" }, sessions.GetRange(1, 3));
		// With speed-up 0 the speed-up rate is 1 while the time scale stays at 2.
		Assert.Equal(new[] { 2f, 1f }, new[] { Time.timeScale, context.GetSpeedUpRate() });

		// No session: the second rate, as fast as the speed the skill players set again.
		context.Create(JsonValue.Parse("{'attacks':[{}],'defends':[{}]}"));
		Assert.Equal(new[] { 1.5f, 1.5f }, new[] { Time.timeScale, context.GetSpeedRate() });
		// The guide battle plays itself and ignores the auto button.
		context.Create(JsonValue.Parse("{'battleType':1,'attacks':[{}],'defends':[{}]}"));
		// Counted before the click, so the check below shows SetIsAuto broadcast nothing in the
		// guide battle.
		int count = sessions.Count;
		context.SetIsAuto(true);
		Assert.Equal(count, sessions.Count);
		Assert.False(context.IsAuto());
	}

	/// <summary>A battle of two teams at these positions, with that hp and attack, auto play off.</summary>
	static TBLogicBattle NewBattle(string attackers, string defenders)
	{
		// Auto is turned off and seeds 1 and 2 are set before the battle is built, so each run
		// draws the same numbers.
		TBBattleContext.GetInstance().SetIsAuto(false);
		TBBattleRandGenerator.GetInstance().Init(1, 2);
		TBLogicBattle battle = new TBLogicBattle();
		battle.SetBattleParam(new BattleParam(new JsonNull()));
		battle.DoInitLogicBattle(Team(attackers), Team(defenders));
		battle.InitLogs(new JsonNull());
		return battle;
	}

	/// <summary>"pos:hp:attack[:skill json]" per hero, separated by spaces.</summary>
	static JsonValue Team(string heroes)
	{
		JsonValue list = JsonValue.Array();
		foreach (string hero in heroes.Split(' '))
		{
			// Splits at most four ways, so the skill JSON, which contains colons, stays whole in
			// f[3].
			string[] f = hero.Split(new[] { ':' }, 4);
			// Every hero has maxHp 1000. For example, "1:400:1" gives pos 1, hp 400, attack 1 and
			// an empty skills array.
			list.Add(JsonValue.Parse("{'pos':" + f[0] + ",'maxHp':1000,'hp':" + f[1] + ",'attack':" + f[2] + ",'skills':[" + (f.Length > 3 ? f[3] : "") + "]}"));
		}
		JsonValue team = new JsonValue();
		team.Add("heroes", list);
		return team;
	}

	static TBLogicBuff Buff(TBLogicAgent caster, string skill)
	{
		// Builds the skill from the JSON with caster as its owner, then the buff from that skill.
		return TBLogicBuffFactory.GetInstance().CreateBuff(TBLogicSkillFactory.GetInstance().CreateSkill(new SkillInfo(JsonValue.Parse(skill)), caster));
	}

	static int[] Ids(List<TBLogicAgent> agents)
	{
		return agents.ConvertAll(agent => agent.GetId()).ToArray();
	}

	[Fact]
	public void TargetsFollowTheFindTargetType()
	{
		// Attackers stand at positions 1, 2 and 4 and defenders at 0, 2, 3 and 5. The asserted ids
		// are position + 1 for attackers and 100 + position for defenders, so the caster, id 2,
		// stands at position 1.
		TBLogicBattle battle = NewBattle("1:1000:1 2:400:1 4:700:1", "0:500:1 2:300:1 3:900:1 5:1000:1");
		TBFindTargetStrategy strategy = TBFindTargetStrategy.GetInstance();
		TBLogicAgent caster = battle.GetAgent(2);

		// The front row holds ids 100 and 102. For the back row, a count of 1 still yields both
		// 103 and 105.
		Assert.Equal(new[] { 100, 102 }, Ids(strategy.FindSkillTargets(caster, 6, FindTargetType.enemyFrontRow)));
		Assert.Equal(new[] { 103, 105 }, Ids(strategy.FindSkillTargets(caster, 1, FindTargetType.enemyBehindRow)));
		// Lowest hp first: 102 at 300, then 100 at 500.
		Assert.Equal(new[] { 102, 100 }, Ids(strategy.FindSkillTargets(caster, 2, FindTargetType.enemyLowestHp)));
		// The teammate with the lowest hp is id 3, at 400.
		Assert.Equal(new[] { 3 }, Ids(strategy.FindSkillTargets(caster, 1, FindTargetType.teammateLowestHp)));
		Assert.Equal(new[] { 5 }, Ids(strategy.FindSkillTargets(caster, 6, FindTargetType.teammate5)));
		Assert.Equal(new[] { 2 }, Ids(strategy.FindSkillTargets(caster, 6, FindTargetType.self)));
		// The column skill takes the enemies in the caster's column (front and back).
		Assert.Equal(new[] { 102, 105 }, Ids(strategy.FindSkillTargets(battle.GetAgent(3), 6, FindTargetType.teammateColumn)));
		// All enemies are eligible, and the count of 2 caps the result.
		Assert.Equal(2, strategy.FindSkillTargets(caster, 2, FindTargetType.enemyGobal).Count);
		// The normal attack takes the enemy facing it, the nearest in its row, or one who sneers.
		Assert.Equal(100, strategy.FindAttackTarget(caster).GetId());
		// Once 105 carries a category 4 buff, the normal attack goes to 105 instead of 100.
		battle.GetAgent(105).MountBuff(Buff(caster, "{'id':1,'skillType':2,'buffType':1,'buffData':{'category':4}}"));
		Assert.Equal(105, strategy.FindAttackTarget(caster).GetId());
		// At hp 0, id 5 is the one dead mate found.
		battle.GetAgent(5).GetInfo().SetHp(0);
		Assert.Equal(new[] { 5 }, Ids(strategy.FindDeadMates(caster, 6)));
		// With that column dead, the next column that has any (the middle one has none).
		battle.GetAgent(102).GetInfo().SetHp(0);
		battle.GetAgent(105).GetInfo().SetHp(0);
		Assert.Equal(new[] { 100, 103 }, Ids(strategy.FindSkillTargets(battle.GetAgent(3), 6, FindTargetType.teammateColumn)));
	}

	[Fact]
	public void AttachedSkillsFollowTheirHoldersCastEachWithItsOwnEvent()
	{
		// The attacker has attack 100 and two skills with castWay 2: a value of 500, and a fire
		// buff of kind 301 with castRate 1000.
		TBLogicBattle battle = NewBattle("0:1000:100:{'id':12,'skillType':1,'castWay':2,'valueData':{'value':500}},"
			+ "{'id':13,'skillType':2,'castWay':2,'buffType':3,'buffData':{'life':2,'buff_kind':301,'castRate':1000}}", "0:1000:0");
		TBLogicAgent caster = battle.GetAgent(1);
		caster.DoCastSkill(caster.GetNormalSkill().GetSkillId());

		List<TBSkillEvent> events = battle.GetEvents();
		// The attach events chain from the first event: skill 12, then skill 13, whose own attach
		// is null.
		TBSkillEvent normal = events[0].GetAttachEvent(), empty = normal.GetAttachEvent();
		// Skill 12 takes 50 hp from 100. Skill 13 changes no hp, and its buff mount on 100 is the
		// only other event.
		Assert.Equal(new[] { 12, 100, -50, 13, 100, 0 }, new[] { normal.GetId(), normal.GetTarget(), normal.GetHpOffset(), empty.GetId(), empty.GetTarget(), empty.GetHpOffset() });
		Assert.Null(empty.GetAttachEvent());
		Assert.Equal(new[] { "buffMount 100 301" }, events.GetRange(1, events.Count - 1).ConvertAll(e => e.GetType() + " " + e.GetTarget() + " " + e.GetId()));
	}

	[Fact]
	public void BuffsMountMergeSettleAndComeOffOrMeetImmunity()
	{
		TBLogicBattle battle = NewBattle("0:1000:0", "0:1000:0 1:1000:0");
		TBLogicAgent caster = battle.GetAgent(1);
		TBLogicAgent burnt = battle.GetAgent(100);
		TBLogicAgent immune = battle.GetAgent(101);
		// Lasts 2 turns and deals 50 each time it settles.
		string fire = "{'id':1,'skillType':2,'buffType':3,'buffData':{'life':2,'value':50,'buff_kind':301}}";

		burnt.MountBuff(Buff(caster, fire));
		// Mounted twice on 100. Both mounts are reported, but only one -50 follows per settle.
		burnt.MountBuff(Buff(caster, fire));
		// A category 6 buff with isdebuff 0 on 101 turns the later fire into a buffImmune event
		// instead of a mount.
		immune.MountBuff(Buff(caster, "{'id':2,'skillType':2,'buffType':1,'buffData':{'category':6,'isdebuff':0}}"));
		immune.MountBuff(Buff(caster, fire));
		// Runs 2 × REAL_TURNS + 1 turns, enough for the fire to settle twice.
		for (int i = 0; i <= 2 * TBLogicBattle.REAL_TURNS; i++)
			battle.DoRealTurn();

		// Only events with id 301, each as type, target, hp offset and data.
		List<string> events = battle.GetEvents().FindAll(e => e.GetId() == 301).ConvertAll(e => e.GetType() + " " + e.GetTarget() + " " + e.GetHpOffset() + " " + e.GetData());
		// Each settle deals -50 and counts turn down from 2 to 1 to 0, and then the buff comes
		// off.
		Assert.Equal(new[] { "buffMount 100 0 {\"turn\":2}", "buffMount 100 0 {\"turn\":2}", "buffImmune 101 0 {\"isImmune\":2}",
			"effect 100 -50 {}", "buffUpdate 100 0 {\"turn\":1}", "effect 100 -50 {}", "buffUpdate 100 0 {\"turn\":0}", "buffUnmount 100 0 {}" }, events);
	}

	[Fact]
	public void ACastWaitsItsCooldownInTurns()
	{
		// Main skill 11 has skillCD 2.
		TBLogicBattle battle = NewBattle("0:1000:10:{'id':11,'skillType':1,'castWay':1,'skillCD':2}", "0:1000:0");
		TBLogicAgent caster = battle.GetAgent(1);
		TBLogicSkill skill = caster.GetMainSkill();

		caster.DoCastSkill(11);
		// The immediate second cast is refused, so only one event has id 11.
		caster.DoCastSkill(11);
		Assert.Single(battle.GetEvents().FindAll(e => e.GetId() == 11));
		Assert.Equal(new[] { 2, 2 }, new[] { skill.GetRemainSkillCD(), skill.GetTotalCD() });
		// REAL_TURNS real turns count as one cooldown turn: the remaining cooldown drops from 2 to
		// 1, and after another round the skill is available.
		for (int i = 0; i < TBLogicBattle.REAL_TURNS; i++)
			battle.DoRealTurn();
		Assert.Equal(1, skill.GetRemainSkillCD());
		Assert.False(skill.IsAvailable());
		for (int i = 0; i < TBLogicBattle.REAL_TURNS; i++)
			battle.DoRealTurn();
		Assert.True(skill.IsAvailable());
	}

	[Fact]
	public void ASkillLevelCostsItemsFromTheBag()
	{
		// Costs 100 of item 1 and 2 of item 5. Init is called before any cost check.
		SkillLevelConfig config = JsonConvert.DeserializeObject<SkillLevelConfig>("{'skillId':700042,'level':2,'costInfo':[{'type':1,'num':100},{'type':5,'num':2}]}");
		config.Init();
		KnapsackManager.GetInstance().SetItemNum(1, 100);
		KnapsackManager.GetInstance().SetItemNum(5, 1);

		// With only 1 of the 2 item 5 needed, the cost is not met.
		Assert.False(config.CostEnough());
		KnapsackManager.GetInstance().SetItemNum(5, 2);
		Assert.True(config.CostEnough());
		Assert.Equal(2, config.GetCostItem(5).GetNum());
		// An item that is not among the costs gives null.
		Assert.Null(config.GetCostItem(9));
		// The skill config's name is "skill_" followed by the skillId.
		Assert.Equal("skill_700042", config.GetSkillConfig().name);
	}
}
