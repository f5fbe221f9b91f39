/*
 * Hits, and moves the scrapable debuffs of its caster onto the target.
 */
public class TBTransferSkill : TBNormalSkill
{
	public TBTransferSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		base.DoEffect(target, hit);
		foreach (TBLogicBuff buff in agent_.RemoveBuffs(true))
			target.MountBuff(buff);
	}
}
