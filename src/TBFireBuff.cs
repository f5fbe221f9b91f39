/*
 * Damage over time: each cycle its holder loses value hp, or value per mille of the caster's attack
 * (valueType percent).
 */
public class TBFireBuff : TBLogicBuff
{
	public TBFireBuff(TBLogicSkill skill) : base(skill)
	{
	}

	protected override bool OnSettleBuffImpl()
	{
		int hurt = mValueType == ValueType.percent ? Rate(castAgent_.GetInfo().GetProp(AgentInfo.ATTACK)) : value_;
		TBSkillEvent skillEvent = new TBSkillEvent(castAgent_.GetId(), TBEventType.effect, mBuffId);
		skillEvent.SetTarget(mountAgent_.GetId());
		mountAgent_.ChangeHp(-hurt, skillEvent);
		battle_.SendEvent(skillEvent, true, false);
		return true;
	}
}
