/*
 * Changes the hurts its holder deals by value per mille.
 */
public class TBChangeCastHurtBuff : TBLogicBuff
{
	public TBChangeCastHurtBuff(TBLogicSkill skill) : base(skill)
	{
	}

	public override int ChangeHurt(TBLogicAgent caster, int hurt, bool isMagic, TBSkillEvent hit)
	{
		return mountAgent_ == caster ? AddRate(hurt) : hurt;
	}
}
