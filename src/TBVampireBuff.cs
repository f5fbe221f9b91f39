/*
 * Heals its holder by value per mille of each hurt it deals (the vampire extra).
 */
public class TBVampireBuff : TBLogicBuff
{
	public TBVampireBuff(TBLogicSkill skill) : base(skill)
	{
	}

	public override void AfterHurt(TBLogicAgent caster, int hurt, TBSkillEvent hit)
	{
		if (mountAgent_ == caster && hurt > 0)
			caster.AddExtraHp(hit, SkillKey.VAMPIRE_KEY, mBuffId, caster, Rate(hurt));
	}
}
