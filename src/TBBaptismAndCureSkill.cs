/*
 * Baptizes and heals its teammates.
 */
public class TBBaptismAndCureSkill : TBCureSkill
{
	public TBBaptismAndCureSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		// Baptism comes first, then TBCureSkill's heal by the rate per mille of attack, on each
		// target.
		Baptize(target);
		base.DoEffect(target, hit);
	}
}
