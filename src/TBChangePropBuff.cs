/*
 * Changes a prop of its holder (changeProp: AgentInfo.ATTACK … DODGE) by value while it is on.
 */
public class TBChangePropBuff : TBLogicBuff
{
	protected int applied_;

	public TBChangePropBuff(TBLogicSkill skill) : base(skill)
	{
	}

	/// <summary>Sets the change made to amount.</summary>
	protected void Apply(int amount)
	{
		mountAgent_.GetInfo().ChangeProp(changePropValue_, amount - applied_);
		applied_ = amount;
	}

	protected override void DoMount()
	{
		Apply(value_);
	}

	protected override void DoUnMount()
	{
		Apply(0);
	}
}
