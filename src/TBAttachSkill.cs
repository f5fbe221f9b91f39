/*
 * An attached skill that follows its holder's cast: it hits the enemies that cast hit, and rides
 * on it as its attach event.
 */
using System.Collections.Generic;

public class TBAttachSkill : TBNormalSkill
{
	public TBAttachSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	public override TBSkillEvent DoCastImpl(TBSkillEvent skillEvent)
	{
		List<TBLogicAgent> targets = battle_.GetTargets(skillEvent);
		return CastOn(targets.FindAll(target => target.IsAttack() != agent_.IsAttack()), GetEventType());
	}
}
