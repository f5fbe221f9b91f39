/*
 * A shield of value hp: it takes the hurts on its holder (the amount as "armor" in the hit's
 * data) until spent, then comes off. A shield merged in adds its value.
 */
public class TBHpArmorBuff : TBLogicBuff
{
	public TBHpArmorBuff(TBLogicSkill skill) : base(skill)
	{
	}

	protected virtual bool Absorbs(bool isMagic)
	{
		return true;
	}

	public override int ChangeHurt(TBLogicAgent caster, int hurt, bool isMagic, TBSkillEvent hit)
	{
		if (mountAgent_ == caster || !Absorbs(isMagic))
			return hurt;
		int armor = hurt < value_ ? hurt : value_;
		value_ -= armor;
		hit.GetData().Add(SkillKey.ARMOR_KEY, armor);
		return hurt - armor;
	}

	public override void MergeBuff(TBLogicBuff buff)
	{
		AddValue(buff.GetValue());
		base.MergeBuff(buff);
	}

	public override bool IsInvalid()
	{
		return value_ <= 0 || base.IsInvalid();
	}
}
