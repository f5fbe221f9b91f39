/*
 * A talent: mounts its buff at battle start, on its holder unless findType says otherwise.
 */
public class TBTalentSkill : TBEmptySkill
{
	public TBTalentSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
		findType_ = FindTargetType.self;
	}

	public override TBSkillStatue GetTriggerState()
	{
		return TBSkillStatue.castOnStart;
	}
}
