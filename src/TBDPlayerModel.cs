/*
 * The battle view's root, on the battle scene's object whose children are the teams' places (see
 * TBViewBattleData). StartBattle(battle JSON) runs the chain of battles of the server's JSON with the
 * battle logic, a real turn at a time, and plays the events of each turn in order on the view agents
 * (TBDBasePlayer); between battles the beaten team's agents make way for the next team's; at the end
 * the result and the logs go to the console. StartBattle(null) is the skill preview (TBDPreviewPlayer);
 * in the skill editor the editor's player (TBDSkillEditorPlayer) plays the casts that it is sent. It
 * keeps the view agents by id and counts the skill players that play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TBDPlayerModel : MonoBehaviour
{
	static TBDPlayerModel instance_;

	JsonValue battleJson_;
	TBDBasePlayer player_;
	Dictionary<int, TBDViewAgent> members_ = new Dictionary<int, TBDViewAgent>();
	int skillPlayerCount_;

	public static TBDPlayerModel GetInstance()
	{
		return instance_;
	}

	void Awake()
	{
		instance_ = this;
		TBViewBattleData.GetInstance().playerModel = this;
		player_ = new TBDBasePlayer(this);
	}

	void OnDestroy()
	{
		player_.OnDestory();
	}

	public void StartBattle(JsonValue battleJson)
	{
		battleJson_ = battleJson;
		if (battleJson == null)
		{
			player_ = new TBDPreviewPlayer(this);
			return;
		}
		// In the skill editor (EditorSkillOnPlaying) no battle runs: the editor's player makes the context
		// and plays the casts that the editor sends on the first battle's agents.
		bool isEditor = EditorSkillOnPlaying.instance != null;
		TBBattleContext context = TBBattleContext.GetInstance();
		if (isEditor)
			player_ = new TBDSkillEditorPlayer(this);
		else
			context.Create(battleJson);
		TBBattleRandGenerator.GetInstance().Init(context.GetBattleSeed(), context.GetAIBattleSeed());
		TBLogicBattleWrap wrap = new TBLogicBattleWrap();
		AddMembers(wrap.GetCurrentBattle());
		if (isEditor)
			return;
		// The buff loops load first: the first turn waits for the factory.
		StartCoroutine(TBDSkillViewFactory.GetInstance().PreLoadBuffLoopContainer());
		StartCoroutine(PlayBattles(wrap));
	}

	/// <summary>Puts the battle's new fighters on the field; out of the editor each one's skills start loading.</summary>
	void AddMembers(TBLogicBattle battle)
	{
		foreach (TBLogicAgent agent in battle.GetAgents())
			if (GetViewAgent(agent.GetId()) == null)
			{
				AgentInfo info = agent.GetInfo();
				AddMember(TBDViewAgent.Create(new AgentProxy(agent.GetId(), agent.GetId() - (agent.IsAttack() ? 1 : 100), info, agent.IsAttack())));
				if (EditorSkillOnPlaying.instance == null)
					foreach (SkillInfo skill in new List<SkillInfo>(info.GetSkillMap()) { info.GetNormalSkill(), info.GetSuitSkill() })
						if (skill != null)
							StartCoroutine(TBDSkillViewFactory.GetInstance().PreLoadSkillObject(skill.GetId(), skill == info.GetSuitSkill()));
			}
	}

	IEnumerator PlayBattles(TBLogicBattleWrap wrap)
	{
		while (!TBDSkillViewFactory.GetInstance().IsInitFinish())
			yield return null;
		while (true)
		{
			TBLogicBattle battle = wrap.GetCurrentBattle();
			AddMembers(battle);
			int played = 0;
			bool isOn = true;
			while (isOn)
			{
				isOn = battle.DoRealTurn();
				for (; played < battle.GetEvents().Count; played++)
					yield return StartCoroutine(player_.DoReceiveImpl(battle.GetEvents()[played]));
			}
			int result = battle.GetBattleResult();
			wrap.OnOneBattleEnd();
			// The extras still playing and the boxes still dropping end first.
			while (skillPlayerCount_ > 0 || new List<TBDViewAgent>(members_.Values).Exists(agent => agent.IsPlaying()))
				yield return null;
			if (!wrap.HasNextBattle(result) || !wrap.InitNextBattle(result))
				break;
			// The beaten team makes way (both after a tie).
			if (result != TBBattleResult.win)
				DestroyMembers(true);
			if (result != TBBattleResult.lose)
				DestroyMembers(false);
		}
		Debug.Log("battle end: " + (wrap.IsWin() == 1 ? "win" : "lose") + ", dead " + wrap.GetDeadNum());
		Debug.Log("battle logs: " + TBBattleContext.GetInstance().GetBattleLogs());
	}

	public void AddSkillPlayerCount()
	{
		skillPlayerCount_++;
	}

	public void SubSkillPlayerCount()
	{
		skillPlayerCount_--;
	}

	/// <summary>Plays an event now (the extra of a final hit), beside what plays.</summary>
	public void DoReceive(TBSkillEvent skillEvent)
	{
		player_.DoReceive(skillEvent);
	}

	public void AddMember(TBDViewAgent agent)
	{
		members_[agent.GetId()] = agent;
	}

	public void DestroyMembers(bool isAttack)
	{
		foreach (TBDViewAgent agent in new List<TBDViewAgent>(members_.Values))
			if (agent.IsAttack() == isAttack)
			{
				members_.Remove(agent.GetId());
				Destroy(agent.gameObject);
			}
	}

	/// <summary>The view agent of that id; null when there is none.</summary>
	public TBDViewAgent GetViewAgent(int id)
	{
		TBDViewAgent agent;
		return members_.TryGetValue(id, out agent) ? agent : null;
	}

	public JsonValue GetBattleJson()
	{
		return battleJson_;
	}

	public bool IsPreview()
	{
		return player_ is TBDPreviewPlayer;
	}
}
