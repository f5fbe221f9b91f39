/*
 * A state that blocks the next value hits on its holder (isBlockhurt), then comes off.
 */
public class TBLogicCountStateBuff : TBLogicBuff
{
	public TBLogicCountStateBuff(TBLogicSkill skill) : base(skill)
	{
	}

	public override int ChangeHurt(TBLogicAgent caster, int hurt, bool isMagic, TBSkillEvent hit)
	{
		if (mountAgent_ == caster || value_ <= 0)
			return hurt;
		value_--;
		hit.SetBlockHurt(true);
		return 0;
	}

	public override bool IsInvalid()
	{
		return value_ <= 0 || base.IsInvalid();
	}
}
