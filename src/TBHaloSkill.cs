/*
 * A halo: a talent whose buff goes on the teammates.
 */
public class TBHaloSkill : TBTalentSkill
{
	public TBHaloSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
		findType_ = FindTargetType.teammate;
	}
}
