/*
 * Heals its holder by value per mille of each hurt it takes and lives through (the hurtConvertCure
 * extra).
 */
public class TBHurtConverseCureBuff : TBLogicBuff
{
	public TBHurtConverseCureBuff(TBLogicSkill skill) : base(skill)
	{
	}

	public override void AfterHurt(TBLogicAgent caster, int hurt, TBSkillEvent hit)
	{
		if (mountAgent_ != caster && hurt > 0 && !mountAgent_.IsDead())
			mountAgent_.AddExtraHp(hit, SkillKey.HURTCONVERTCURE_KEY, mBuffId, mountAgent_, Rate(hurt));
	}
}
