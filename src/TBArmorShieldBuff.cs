/*
 * A shield against physical hurts only.
 */
public class TBArmorShieldBuff : TBHpArmorBuff
{
	public TBArmorShieldBuff(TBLogicSkill skill) : base(skill)
	{
	}

	protected override bool Absorbs(bool isMagic)
	{
		return !isMagic;
	}
}
