/*
 * Takes the scrapable buffs off the enemies it hits.
 */
public class TBBaptismAndHurtSkill : TBNormalSkill
{
	public TBBaptismAndHurtSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		Baptize(target);
		base.DoEffect(target, hit);
	}
}
