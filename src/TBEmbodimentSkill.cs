/*
 * Hits like a skill, but its buff goes on its caster.
 */
public class TBEmbodimentSkill : TBNormalSkill
{
	public TBEmbodimentSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override void MountBuff(TBLogicAgent target)
	{
		base.MountBuff(agent_);
	}
}
