/*
 * A fighter in a battle (TBLogicHeroAgent, TBLogicArtifactAgent): its data (AgentInfo), skills and
 * buffs. It casts a skill by id and sends the event, triggers its attached skills, and deals hurt
 * and cure through the buffs of both sides. realAgent_ is the active form (the hero or its suit
 * form): GetInfo and the skills cast are that form's; the buffs stay on the hero.
 */
using System.Collections.Generic;

public class TBLogicAgent
{
	protected TBLogicBattle battle_;
	protected int id_;
	protected int pos_;
	protected AgentInfo info_;
	protected TBLogicAgent realAgent_;
	protected TBLogicSkill mainSkill_;
	protected TBLogicSkill normalSkill_;
	protected List<TBLogicSkill> skills_ = new List<TBLogicSkill>();
	protected List<TBLogicBuff> buffs_ = new List<TBLogicBuff>();

	public bool IsArtifact;

	public TBLogicAgent(TBLogicBattle battle, int id, JsonValue json)
	{
		battle_ = battle;
		id_ = id;
		pos_ = json.Get("pos").GetInt();
		info_ = new AgentInfo(json);
		realAgent_ = this;
		InitLogicSkill(info_.GetNormalSkill(), info_.GetSkillMap(), this);
	}

	/// <summary>The same agent with no skills or buffs yet, its own active form.</summary>
	public object Clone()
	{
		TBLogicAgent clone = (TBLogicAgent)MemberwiseClone();
		clone.realAgent_ = clone;
		clone.mainSkill_ = null;
		clone.skills_ = new List<TBLogicSkill>();
		clone.buffs_ = new List<TBLogicBuff>();
		return clone;
	}

	/// <summary>Builds the skills, cast by owner (the hero, for its suit form's skills).</summary>
	public void InitLogicSkill(SkillInfo normal, List<SkillInfo> skills, TBLogicAgent owner)
	{
		normalSkill_ = TBLogicSkillFactory.GetInstance().CreateSkill(normal, owner);
		skills_.Add(normalSkill_);
		foreach (SkillInfo info in skills)
		{
			TBLogicSkill skill = TBLogicSkillFactory.GetInstance().CreateSkill(info, owner);
			if (skill == null)
				continue;
			skills_.Add(skill);
			if (info.IsMain())
				mainSkill_ = skill;
		}
	}

	public TBLogicBattle GetBattle() { return battle_; }
	public int GetId() { return id_; }
	/// <summary>Ids under 100 are the attack side's (TBLogicTeam.GetAgentId).</summary>
	public bool IsAttack() { return id_ < 100; }
	public int GetPosIndex() { return pos_; }
	public bool IsFront() { return pos_ <= 2; }
	public string GetAgentName() { return GetInfo().GetName(); }
	public void SetInfo(AgentInfo info) { info_ = info; }
	public AgentInfo GetInfo() { return realAgent_.info_; }
	public TBLogicSkill GetMainSkill() { return realAgent_.mainSkill_; }
	public TBLogicSkill GetNormalSkill() { return realAgent_.normalSkill_; }
	public virtual int GetRemainHp() { return GetInfo().GetHp(); }
	public bool IsDead() { return GetInfo().GetHp() <= 0; }
	public bool CanRevive() { return IsDead() && !IsArtifact; }
	public int GetLossHp() { return GetInfo().GetMaxHp() - GetInfo().GetHp(); }
	public bool IsCollectFire() { return HasBuffCategory(BuffCategory.collectFire); }
	public bool IsSneer() { return HasBuffCategory(BuffCategory.sneer); }
	public bool IsImmuneDebuff() { return HasBuffCategory(BuffCategory.immune); }
	public bool HasBuffCategory(BuffCategory category) { return buffs_.Exists(buff => buff.GetBuffCategory() == category); }
	public bool HasDebuff() { return buffs_.Exists(buff => buff.IsDebuff()); }

	/// <summary>Alive (an artifact always is), not stunned and not feared.</summary>
	public bool CanSkillTrigger()
	{
		return (IsArtifact || !IsDead()) && !HasBuffCategory(BuffCategory.stun) && !HasBuffCategory(BuffCategory.fear);
	}

	/// <summary>Casts that skill of the active form if it can, sends the event, then the attached
	/// skills of this agent and the counters of the enemies hit follow.</summary>
	public virtual void DoCastSkill(int skillId)
	{
		TBLogicSkill skill = realAgent_.skills_.Find(s => s.GetSkillId() == skillId);
		if (!CanSkillTrigger() || skill == null || !skill.IsAvailable() || !skill.CanTriggerSkill(null))
			return;
		TBSkillEvent skillEvent = skill.DoCast();
		if (skillEvent == null)
			return;
		battle_.SendEvent(skillEvent, false, false);
		TriggerSkills(TBSkillStatue.castRightNow, skillEvent);
		foreach (TBLogicAgent target in battle_.GetTargets(skillEvent))
			if (target.IsAttack() != IsAttack())
				target.TriggerSkills(TBSkillStatue.castOnAttacked, skillEvent);
	}

	/// <summary>Casts the attached skills of the active form that wait for this moment; cause is the
	/// event they answer (null at battle or turn start).</summary>
	public void TriggerSkills(TBSkillStatue state, TBSkillEvent cause)
	{
		if (!CanSkillTrigger())
			return;
		foreach (TBLogicSkill skill in realAgent_.skills_.ToArray())
		{
			if (!skill.GetSkillInfo().IsAttached() || skill.GetTriggerState() != state || !skill.IsAvailable() || !skill.CanTriggerSkill(cause))
				continue;
			TBSkillEvent skillEvent = cause == null ? skill.DoCast() : skill.DoCast(cause);
			if (skillEvent != null)
				battle_.SendEvent(skillEvent, false, state == TBSkillStatue.castRightNow);
		}
	}

	/// <summary>Not mountable: immune. The same buff already on (not overlapping): merged.</summary>
	public void MountBuff(TBLogicBuff buff)
	{
		if (!buff.CanMount(this))
		{
			buff.Immune(this);
			return;
		}
		TBLogicBuff same = buff.IsOverlap() ? null : buffs_.Find(b => b.GetId() == buff.GetId());
		if (same != null)
		{
			same.MergeBuff(buff);
			return;
		}
		buff.Mount(this);
		buffs_.Add(buff);
	}

	public void UnMountBuff(TBLogicBuff buff)
	{
		buffs_.Remove(buff);
		buff.UnMount();
	}

	/// <summary>Each real turn every buff settles, and those run out come off.</summary>
	public void SettleBuffs()
	{
		foreach (TBLogicBuff buff in buffs_.ToArray())
		{
			buff.OnSettleBuff();
			if (buff.IsInvalid())
				UnMountBuff(buff);
		}
	}

	/// <summary>Takes off the scrapable debuffs, or the scrapable other buffs, and gives them.</summary>
	public List<TBLogicBuff> RemoveBuffs(bool isDebuff)
	{
		List<TBLogicBuff> buffs = buffs_.FindAll(buff => buff.IsScrapable() && buff.IsDebuff() == isDebuff);
		foreach (TBLogicBuff buff in buffs)
			UnMountBuff(buff);
		return buffs;
	}

	/// <summary>A roll per mille on the battle's random stream.</summary>
	public int Roll()
	{
		return BattleParam.GetInt(battle_.GetActionPlayer().GetRandValue() * 1000d);
	}

	/// <summary>Hits target for rate per mille of attack less its defend (at least 1): it may dodge
	/// or be crit (param critHurt), then the buffs of both change it. Gives the hurt taken.</summary>
	public int Hurt(TBLogicAgent target, int rate, bool isMagic, TBSkillEvent hit)
	{
		if (Roll() < target.GetInfo().GetProp(AgentInfo.DODGE))
		{
			hit.SetDodge(true);
			return 0;
		}
		int hurt = BattleParam.GetInt(GetInfo().GetProp(AgentInfo.ATTACK) * rate / 1000d) - target.GetInfo().GetProp(AgentInfo.DEFEND);
		hurt = hurt > 1 ? hurt : 1;
		if (Roll() < GetInfo().GetProp(AgentInfo.CRIT))
		{
			hurt = BattleParam.GetInt(hurt * battle_.GetBattleParam().GetValue("critHurt", 1500) / 1000d);
			hit.SetCrit(true);
		}
		List<TBLogicBuff> buffs = new List<TBLogicBuff>(buffs_);
		buffs.AddRange(target.buffs_);
		foreach (TBLogicBuff buff in buffs)
			hurt = buff.ChangeHurt(this, hurt, isMagic, hit);
		target.ChangeHp(-hurt, hit);
		foreach (TBLogicBuff buff in buffs)
			buff.AfterHurt(this, hurt, hit);
		return hurt;
	}

	/// <summary>Heals target by rate per mille of attack, changed by its buffs.</summary>
	public void Cure(TBLogicAgent target, int rate, TBSkillEvent hit)
	{
		int cure = BattleParam.GetInt(GetInfo().GetProp(AgentInfo.ATTACK) * rate / 1000d);
		foreach (TBLogicBuff buff in target.buffs_)
			cure = buff.ChangeCure(cure);
		target.ChangeHp(cure, hit);
	}

	/// <summary>Changes hp (kept within 0 … max) and writes the offset and the hp left on the event.</summary>
	public void ChangeHp(int offset, TBSkillEvent skillEvent)
	{
		GetInfo().SetHp(GetInfo().GetHp() + offset);
		skillEvent.SetHpOffset(skillEvent.GetHpOffset() + offset);
		skillEvent.SetHp(GetRemainHp());
	}

	/// <summary>An hp change that this agent makes to target, riding on a hit as the extra of that
	/// key (vampire, reboundhurt, hurtConvertCure).</summary>
	public void AddExtraHp(TBSkillEvent hit, string key, int id, TBLogicAgent target, int offset)
	{
		TBSkillEvent extra = new TBSkillEvent(id_, TBEventType.effect, id);
		extra.SetTarget(target.GetId());
		target.ChangeHp(offset, extra);
		hit.AddExtra(key, extra);
	}

	public virtual void ResetAgentWithNextBattle(TBLogicBattle battle)
	{
		ResetAgentWithNextBattle(this, battle);
	}

	/// <summary>agent goes on to the next battle with its hp and cooldowns; its buffs come off there.</summary>
	protected void ResetAgentWithNextBattle(TBLogicAgent agent, TBLogicBattle battle)
	{
		agent.battle_ = battle;
		foreach (TBLogicSkill skill in agent.skills_)
			skill.ResetSkillWithNextBattle();
		foreach (TBLogicBuff buff in agent.buffs_.ToArray())
		{
			buff.ResetBuffWithNextBattle(battle);
			agent.UnMountBuff(buff);
		}
	}
}
