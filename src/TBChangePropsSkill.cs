/*
 * Changes a prop of its targets (valueData prop: AgentInfo.ATTACK … DODGE) by value for the
 * battle; its holder unless findType says otherwise.
 */
public class TBChangePropsSkill : TBNormalSkill
{
	public TBChangePropsSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
		findType_ = FindTargetType.self;
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		target.GetInfo().ChangeProp(GetValue("prop", AgentInfo.ATTACK), GetValue("value", 0));
	}
}
