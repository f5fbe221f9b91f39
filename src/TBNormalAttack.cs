/*
 * The normal attack: hits the one enemy that FindAttackTarget picks (a suitAttack in the suit form).
 */
using System.Collections.Generic;

public class TBNormalAttack : TBNormalSkill
{
	public TBNormalAttack(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override List<TBLogicAgent> FindTargets()
	{
		TBLogicAgent target = TBFindTargetStrategy.GetInstance().FindAttackTarget(agent_);
		return target == null ? null : new List<TBLogicAgent> { target };
	}

	protected override TBEventType GetEventType()
	{
		TBLogicHeroAgent hero = agent_ as TBLogicHeroAgent;
		return hero != null && hero.IsSuited() ? TBEventType.suitAttack : TBEventType.attack;
	}
}
