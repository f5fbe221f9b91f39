/*
 * The suit skill of a hero (ids 1201-1999): it switches the hero to its other form and hits in
 * that form. It sends its own suitSkill event, as TBLogicHeroAgent drops what DoCast gives.
 */
public class TBSuitSkill : TBNormalSkill
{
	public TBSuitSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override TBSkillEvent DoCastImpl()
	{
		((TBLogicHeroAgent)agent_).Convert();
		TBSkillEvent skillEvent = CastOn(FindTargets(), TBEventType.suitSkill);
		if (skillEvent == null)
		{
			skillEvent = new TBSkillEvent(agent_.GetId(), TBEventType.suitSkill, skillInfo_.GetId());
			skillEvent.SetTarget(agent_.GetId());
		}
		battle_.SendEvent(skillEvent, false, false);
		return skillEvent;
	}
}
