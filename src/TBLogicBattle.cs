/*
 * One battle of a chain: the attack and defend teams with their artifacts, the turn loop, and the
 * ordered events it sends out for the view. A turn has 12 real turns, one for each position 0-5 of
 * each side, attack first; artifacts cast at the start of a turn. In its real turn a hero casts
 * the logged action of that real turn; else in live auto play its suit or main skill if it can,
 * which is logged; else its normal attack. Then every buff settles. The result, for the attacker:
 * 0 running, 1 lose, 2 win, 3 tied (both sides dead, or the turn limit reached).
 */
using System.Collections.Generic;

public class TBLogicBattle
{
	public const int REAL_TURNS = 12;

	BattleParam param_;
	TBLogicTeam attackTeam_;
	TBLogicTeam defendTeam_;
	TBLogicArtifactAgent attackArt_;
	TBLogicArtifactAgent defendArt_;
	TBActionPlayer actionPlayer_;
	int turn_;
	int startTurn_;
	int realTurn_;
	bool isStarted_;
	List<TBSkillEvent> events_ = new List<TBSkillEvent>();
	List<TBSkillEvent> pending_ = new List<TBSkillEvent>();
	TBSkillEvent lastCast_;

	public void SetBattleParam(BattleParam param)
	{
		param_ = param;
	}

	public BattleParam GetBattleParam()
	{
		return param_;
	}

	public void DoInitLogicBattle(JsonValue attackTeam, JsonValue defendTeam)
	{
		attackTeam_ = new TBLogicTeam(this, attackTeam, true);
		attackArt_ = CreateArtifact(attackTeam, true);
		defendTeam_ = new TBLogicTeam(this, defendTeam, false);
		defendArt_ = CreateArtifact(defendTeam, false);
	}

	/// <summary>The next battle of a chain: a new team on one side; on the other the team that goes
	/// on, with its hp and artifact. The turns count on from the battle before, so the cooldowns
	/// that the skills kept run out as they would have there.</summary>
	public void DoInitLogicBattle(JsonValue newTeam, TBLogicTeam keptTeam, TBLogicArtifactAgent keptArt, bool newTeamIsAttack)
	{
		TBLogicBattle last = keptTeam.GetMembers().Find(agent => agent != null).GetBattle();
		startTurn_ = turn_ = last.turn_ + 1;
		realTurn_ = turn_ * REAL_TURNS;
		TBLogicTeam team = new TBLogicTeam(this, newTeam, newTeamIsAttack);
		TBLogicArtifactAgent art = CreateArtifact(newTeam, newTeamIsAttack);
		attackTeam_ = newTeamIsAttack ? team : keptTeam;
		attackArt_ = newTeamIsAttack ? art : keptArt;
		defendTeam_ = newTeamIsAttack ? keptTeam : team;
		defendArt_ = newTeamIsAttack ? keptArt : art;
		foreach (TBLogicAgent agent in keptTeam.GetMembers())
			if (agent != null)
				agent.ResetAgentWithNextBattle(this);
		if (keptArt != null)
			keptArt.ResetAgentWithNextBattle(this);
		FlushEvents();
	}

	TBLogicArtifactAgent CreateArtifact(JsonValue team, bool isAttack)
	{
		JsonValue json = team.Get("artifact");
		return json.IsNull() ? null : new TBLogicArtifactAgent(this, TBLogicTeam.GetAgentId(isAttack, 6), json);
	}

	public void InitLogs(JsonValue actions)
	{
		actionPlayer_ = new TBActionPlayer(actions);
	}

	public TBActionPlayer GetActionPlayer()
	{
		return actionPlayer_;
	}

	public TBLogicTeam GetAttackTeam()
	{
		return attackTeam_;
	}

	public TBLogicTeam GetDefendTeam()
	{
		return defendTeam_;
	}

	public TBLogicTeam GetTeam(bool isAttack)
	{
		return isAttack ? attackTeam_ : defendTeam_;
	}

	public TBLogicArtifactAgent GetArtifact(bool isAttack)
	{
		return isAttack ? attackArt_ : defendArt_;
	}

	/// <summary>The heroes of both sides, then the artifacts.</summary>
	public List<TBLogicAgent> GetAgents()
	{
		List<TBLogicAgent> agents = new List<TBLogicAgent>(attackTeam_.GetMembers());
		agents.AddRange(defendTeam_.GetMembers());
		agents.Add(attackArt_);
		agents.Add(defendArt_);
		agents.RemoveAll(agent => agent == null);
		return agents;
	}

	public TBLogicAgent GetAgent(int id)
	{
		return GetAgents().Find(agent => agent.GetId() == id);
	}

	/// <summary>The living agents that the cast hit.</summary>
	public List<TBLogicAgent> GetTargets(TBSkillEvent skillEvent)
	{
		List<TBSkillEvent> hits = skillEvent.IsAoe() ? skillEvent.GetTargetDatas() : new List<TBSkillEvent> { skillEvent };
		List<TBLogicAgent> targets = hits.ConvertAll(hit => GetAgent(hit.GetTarget()));
		targets.RemoveAll(target => target == null || target.IsDead());
		return targets;
	}

	public int GetBattleResult()
	{
		bool attackDead = attackTeam_.IsAllDead();
		bool defendDead = defendTeam_.IsAllDead();
		if (attackDead == defendDead)
			return attackDead || turn_ - startTurn_ >= TBBattleContext.GetInstance().GetBattleMaxTurn() ? TBBattleResult.tied : TBBattleResult.none;
		return defendDead ? TBBattleResult.win : TBBattleResult.lose;
	}

	public int GetAttackDeadNum()
	{
		return attackTeam_.GetDeadNum();
	}

	/// <summary>The turn (the cooldown clock): from 0, or on from the battle before.</summary>
	public int GetTurn()
	{
		return turn_;
	}

	public int GetRealTurn()
	{
		return realTurn_;
	}

	/// <summary>Puts the event out for the view, in order. An immediate one (a buff's) waits for the
	/// cast now computed and follows its event; an attached one rides on the last cast.</summary>
	public void SendEvent(TBSkillEvent skillEvent, bool isImmediate, bool isAttach)
	{
		if (isAttach && lastCast_ != null)
		{
			lastCast_.SetAttachEvent(skillEvent);
			FlushEvents();
		}
		else if (isImmediate)
		{
			pending_.Add(skillEvent);
		}
		else
		{
			lastCast_ = skillEvent;
			events_.Add(skillEvent);
			FlushEvents();
		}
	}

	void FlushEvents()
	{
		events_.AddRange(pending_);
		pending_.Clear();
	}

	/// <summary>Every event sent so far, in order.</summary>
	public List<TBSkillEvent> GetEvents()
	{
		return events_;
	}

	/// <summary>Nothing here counts the casts.</summary>
	public void AssignEffectCasting(int num)
	{
	}

	/// <summary>Runs one real turn; false once the battle is over.</summary>
	public bool DoRealTurn()
	{
		if (GetBattleResult() != TBBattleResult.none)
			return false;
		if (!isStarted_)
		{
			isStarted_ = true;
			foreach (TBLogicAgent agent in GetAgents())
				agent.TriggerSkills(TBSkillStatue.castOnStart, null);
		}
		if (realTurn_ % REAL_TURNS == 0)
		{
			foreach (TBLogicAgent agent in GetAgents())
			{
				agent.TriggerSkills(TBSkillStatue.castOnTurn, null);
				if (agent.IsArtifact && agent.GetMainSkill() != null)
					agent.DoCastSkill(agent.GetMainSkill().GetSkillId());
			}
		}
		DoAction(GetTeam(realTurn_ % 2 == 0).GetMembers()[realTurn_ % REAL_TURNS / 2]);
		foreach (TBLogicAgent agent in GetAgents())
			if (!agent.IsDead())
				agent.SettleBuffs();
		FlushEvents();
		realTurn_++;
		if (realTurn_ % REAL_TURNS == 0)
			turn_++;
		return GetBattleResult() == TBBattleResult.none;
	}

	void DoAction(TBLogicAgent agent)
	{
		TBSkillAction action = actionPlayer_.GetAction(realTurn_);
		if (action != null)
		{
			GetAgent(action.GetCastId()).DoCastSkill(action.GetSkillId());
			action.AssignCast();
			return;
		}
		if (agent == null || !agent.CanSkillTrigger())
			return;
		TBLogicSkill skill = GetAutoSkill(agent);
		if (skill != null)
			actionPlayer_.PutAction(new TBSkillAction(agent.GetId(), realTurn_, skill.GetSkillId()));
		agent.DoCastSkill((skill ?? agent.GetNormalSkill()).GetSkillId());
	}

	/// <summary>In live auto play (not a video): the suit skill of a hero not yet in its suit form,
	/// else the main skill, if it can cast.</summary>
	TBLogicSkill GetAutoSkill(TBLogicAgent agent)
	{
		TBBattleContext context = TBBattleContext.GetInstance();
		if (!context.IsAuto() || context.IsVideo())
			return null;
		TBLogicHeroAgent hero = agent as TBLogicHeroAgent;
		foreach (TBLogicSkill skill in new[] { hero != null && !hero.IsSuited() ? hero.GetSuitSkill() : null, agent.GetMainSkill() })
			if (skill != null && skill.IsAvailable() && skill.CanTriggerSkill(null))
				return skill;
		return null;
	}
}
