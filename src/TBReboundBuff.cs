/*
 * Sends value per mille of each hurt its holder takes back to the caster (the reboundhurt extra).
 */
public class TBReboundBuff : TBLogicBuff
{
	public TBReboundBuff(TBLogicSkill skill) : base(skill)
	{
	}

	public override void AfterHurt(TBLogicAgent caster, int hurt, TBSkillEvent hit)
	{
		if (mountAgent_ != caster && hurt > 0)
			mountAgent_.AddExtraHp(hit, SkillKey.REBOUNDHURT_KEY, mBuffId, caster, -Rate(hurt));
	}
}
