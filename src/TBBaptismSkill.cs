/*
 * Baptism: takes the scrapable debuffs off teammates, or the scrapable buffs off enemies.
 */
public class TBBaptismSkill : TBNormalSkill
{
	public TBBaptismSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
		findType_ = FindTargetType.teammate;
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		Baptize(target);
	}
}
