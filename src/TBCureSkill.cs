/*
 * Heals its targets (the teammates lowest in hp unless findType says otherwise) by value per mille
 * of attack.
 */
public class TBCureSkill : TBNormalSkill
{
	public TBCureSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
		findType_ = FindTargetType.teammateLowestHp;
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		agent_.Cure(target, GetRate(), hit);
	}
}
