/*
 * A skill that acts on the targets found by its findType (valueData; enemies in front unless the
 * class says otherwise) and targetNum: it hurts each by its value per mille of attack (valueData
 * "value", 1000 by default) and may mount its buff on each. The other skill classes change what it
 * finds or does. Every skill takes its cooldown from its data. An attached skill answering an event
 * casts only when its castRate per mille rolls.
 */
using System.Collections.Generic;

public class TBNormalSkill : TBLogicSkill
{
	protected FindTargetType findType_ = FindTargetType.enemyFront;

	public TBNormalSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
		skillCD = skillInfo.GetSkillCD();
	}

	protected int GetValue(string key, int def)
	{
		return JsonUtility.GetInt(skillInfo_.GetSkillValueData(), key, def);
	}

	protected int GetRate()
	{
		return GetValue("value", 1000);
	}

	protected bool IsMagic()
	{
		return skillInfo_.IsMagic() == 1;
	}

	public override bool CanTriggerSkill(TBSkillEvent skillEvent)
	{
		return base.CanTriggerSkill(skillEvent)
			&& (skillEvent == null || agent_.Roll() < skillInfo_.GetSkillCastRate());
	}

	protected virtual TBEventType GetEventType()
	{
		return TBEventType.skill;
	}

	protected override List<TBLogicAgent> FindTargets()
	{
		int num = skillInfo_.GetTargetNum() > 0 ? skillInfo_.GetTargetNum() : 1;
		return TBFindTargetStrategy.GetInstance().FindSkillTargets(agent_, num, (FindTargetType)GetValue("findType", (int)findType_));
	}

	protected override TBSkillEvent DoCastImpl()
	{
		return CastOn(FindTargets(), GetEventType());
	}

	/// <summary>An attached skill casts on its own targets, with its own event, whatever cast it follows.</summary>
	public override TBSkillEvent DoCastImpl(TBSkillEvent skillEvent)
	{
		return DoCastImpl();
	}

	/// <summary>Acts on each target and gives the event, or null with no target. The hit on a single
	/// target is the event itself; several targets get a sub-event each.</summary>
	protected TBSkillEvent CastOn(List<TBLogicAgent> targets, TBEventType type)
	{
		if (targets == null || targets.Count == 0)
			return null;
		TBSkillEvent skillEvent = new TBSkillEvent(agent_.GetId(), type, skillInfo_.GetId());
		foreach (TBLogicAgent target in targets)
		{
			TBSkillEvent hit = targets.Count == 1 ? skillEvent : new TBSkillEvent(agent_.GetId(), type, skillInfo_.GetId());
			hit.SetTarget(target.GetId());
			DoEffect(target, hit);
			hit.SetHp(target.GetRemainHp());
			if (!target.IsDead())
				MountBuff(target);
			if (hit != skillEvent)
				skillEvent.AddTargetData(hit);
		}
		return skillEvent;
	}

	protected virtual void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		agent_.Hurt(target, GetRate(), IsMagic(), hit);
	}

	/// <summary>Takes off the target's scrapable buffs that work against its side: a teammate's
	/// debuffs, an enemy's other buffs.</summary>
	protected void Baptize(TBLogicAgent target)
	{
		target.RemoveBuffs(target.IsAttack() == agent_.IsAttack());
	}
}
