/*
 * An attached attack cast at the start of every turn its cooldown allows.
 */
public class TBTurnAttack : TBNormalSkill
{
	public TBTurnAttack(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	public override TBSkillStatue GetTriggerState()
	{
		return TBSkillStatue.castOnTurn;
	}
}
