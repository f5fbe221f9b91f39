/*
 * An attached counter: when an enemy cast hits its holder, it hits that enemy back.
 */
using System.Collections.Generic;

public class TBCounterSkill : TBNormalSkill
{
	public TBCounterSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	public override TBSkillStatue GetTriggerState()
	{
		return TBSkillStatue.castOnAttacked;
	}

	public override TBSkillEvent DoCastImpl(TBSkillEvent skillEvent)
	{
		TBLogicAgent enemy = battle_.GetAgent(skillEvent.GetCastId());
		return enemy == null || enemy.IsDead() ? null : CastOn(new List<TBLogicAgent> { enemy }, GetEventType());
	}
}
