/*
 * Changes the hurts its holder takes by value per mille (negative: less).
 */
public class TBChangeHurtBuff : TBLogicBuff
{
	public TBChangeHurtBuff(TBLogicSkill skill) : base(skill)
	{
	}

	public override int ChangeHurt(TBLogicAgent caster, int hurt, bool isMagic, TBSkillEvent hit)
	{
		return mountAgent_ == caster ? hurt : AddRate(hurt);
	}
}
