/*
 * Changes a prop of its holder by value times the share of hp it has lost, set again each cycle.
 */
public class TBAutoAjustPropBuff : TBChangePropBuff
{
	public TBAutoAjustPropBuff(TBLogicSkill skill) : base(skill)
	{
	}

	protected override void DoMount()
	{
		OnSettleBuffImpl();
	}

	protected override bool OnSettleBuffImpl()
	{
		Apply(BattleParam.GetInt(value_ * mountAgent_.GetLossHp() * 1d / mountAgent_.GetInfo().GetMaxHp()));
		return true;
	}
}
