/*
 * Brings its holder back once when a hurt kills it, with value per mille of its max hp.
 */
public class TBReviveBuff : TBLogicBuff
{
	bool isUsed_;

	public TBReviveBuff(TBLogicSkill skill) : base(skill)
	{
	}

	public override void AfterHurt(TBLogicAgent caster, int hurt, TBSkillEvent hit)
	{
		if (mountAgent_ == caster || !mountAgent_.IsDead() || isUsed_)
			return;
		mountAgent_.ChangeHp(Rate(mountAgent_.GetInfo().GetMaxHp()), hit);
		hit.SetRevive(true);
		isUsed_ = true;
	}

	public override bool IsInvalid()
	{
		return isUsed_ || base.IsInvalid();
	}
}
