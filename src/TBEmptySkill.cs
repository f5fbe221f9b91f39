/*
 * A skill that only mounts its buff on its targets.
 */
public class TBEmptySkill : TBNormalSkill
{
	public TBEmptySkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
	}
}
