/*
 * Hits harder (valueData addValue per mille more) a target that has a debuff.
 */
public class TBBuffAddHurtSkill : TBNormalSkill
{
	public TBBuffAddHurtSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		agent_.Hurt(target, GetRate() + (target.HasDebuff() ? GetValue("addValue", 0) : 0), IsMagic(), hit);
	}
}
