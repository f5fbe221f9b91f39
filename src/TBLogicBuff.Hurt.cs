/*
 * What a buff does to a hurt or a cure on its way: TBLogicAgent.Hurt asks the buffs of the caster
 * and of the target, Cure those of the target. Here nothing; the buff classes override.
 */
public partial class TBLogicBuff
{
	/// <summary>Changes a hurt that caster deals; the holder is the caster or the target. Gives the
	/// hurt left.</summary>
	public virtual int ChangeHurt(TBLogicAgent caster, int hurt, bool isMagic, TBSkillEvent hit)
	{
		return hurt;
	}

	/// <summary>After the target took the hurt.</summary>
	public virtual void AfterHurt(TBLogicAgent caster, int hurt, TBSkillEvent hit)
	{
	}

	public virtual int ChangeCure(int cure)
	{
		return cure;
	}

	/// <summary>The amount changed by value per mille: value 200 makes 100 into 120.</summary>
	protected int AddRate(int amount)
	{
		return BattleParam.GetInt(amount * ConverseRate(1000 + value_));
	}

	/// <summary>value per mille of the amount.</summary>
	protected int Rate(int amount)
	{
		return BattleParam.GetInt(amount * ConverseRate(value_));
	}
}
