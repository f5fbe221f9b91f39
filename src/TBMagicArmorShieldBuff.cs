/*
 * A shield against magic hurts only.
 */
public class TBMagicArmorShieldBuff : TBHpArmorBuff
{
	public TBMagicArmorShieldBuff(TBLogicSkill skill) : base(skill)
	{
	}

	protected override bool Absorbs(bool isMagic)
	{
		return isMagic;
	}
}
