/*
 * Changes a prop of its holder by value more at each cycle while it is on.
 */
public class TBTurnChangePropBuff : TBChangePropBuff
{
	public TBTurnChangePropBuff(TBLogicSkill skill) : base(skill)
	{
	}

	protected override void DoMount()
	{
	}

	protected override bool OnSettleBuffImpl()
	{
		Apply(applied_ + value_);
		return true;
	}
}
