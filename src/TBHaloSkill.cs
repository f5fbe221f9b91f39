/*
 * A halo: mounts its buff at battle start on the teammates.
 */
public class TBHaloSkill : TBEmptySkill
{
	public TBHaloSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
		findType_ = FindTargetType.teammate;
	}

	public override TBSkillStatue GetTriggerState()
	{
		return TBSkillStatue.castOnStart;
	}
}
