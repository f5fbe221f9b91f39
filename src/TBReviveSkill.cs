/*
 * Brings dead teammates back (FindDeadMates) with value per mille of their max hp; it waits while
 * none is dead.
 */
using System.Collections.Generic;

public class TBReviveSkill : TBNormalSkill
{
	public TBReviveSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	public override bool IsAvailable()
	{
		return base.IsAvailable() && TBFindTargetStrategy.GetInstance().FindDeadMates(agent_, 6).Count > 0;
	}

	protected override List<TBLogicAgent> FindTargets()
	{
		return TBFindTargetStrategy.GetInstance().FindDeadMates(agent_, skillInfo_.GetTargetNum() > 0 ? skillInfo_.GetTargetNum() : 1);
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		target.ChangeHp(BattleParam.GetInt(target.GetInfo().GetMaxHp() * GetRate() / 1000d), hit);
		hit.SetRevive(true);
	}
}
