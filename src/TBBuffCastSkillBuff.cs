/*
 * Makes its holder cast its main skill at each cycle, when it can.
 */
public class TBBuffCastSkillBuff : TBLogicBuff
{
	public TBBuffCastSkillBuff(TBLogicSkill skill) : base(skill)
	{
	}

	protected override bool OnSettleBuffImpl()
	{
		DoCast();
		return true;
	}

	protected override void DoCast()
	{
		if (mountAgent_.GetMainSkill() != null)
			mountAgent_.DoCastSkill(mountAgent_.GetMainSkill().GetSkillId());
	}
}
