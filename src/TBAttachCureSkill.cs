/*
 * An attached cure that follows its holder's cast: it heals and rides on that cast's last hit as
 * the attachCure extra.
 */
public class TBAttachCureSkill : TBCureSkill
{
	public TBAttachCureSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	public override TBSkillEvent DoCastImpl(TBSkillEvent skillEvent)
	{
		TBSkillEvent cure = DoCastImpl();
		if (cure != null)
			skillEvent.GetLastHit().AddExtra(SkillKey.ATTACH_CURE_KEY, cure);
		return null;
	}
}
