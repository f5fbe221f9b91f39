/*
 * Hits each target valueData comboCount times (3 by default), each hit an extra "0".."n-1".
 */
public class TBComboAttack : TBNormalSkill
{
	public TBComboAttack(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		// With a comboCount of 0 or less no hurt lands, though the combo count is still set.
		int count = GetValue("comboCount", 3);
		for (int i = 0; i < count; i++)
		{
			TBSkillEvent comboHit = new TBSkillEvent(agent_.GetId(), GetEventType(), skillInfo_.GetId());
			comboHit.SetTarget(target.GetId());
			agent_.Hurt(target, GetRate(), IsMagic(), comboHit);
			hit.AddExtra(i.ToString(), comboHit);
			// The main hit carries the sum of its combo hits' offsets; three hits of offset d
			// leave it 3d.
			hit.SetHpOffset(hit.GetHpOffset() + comboHit.GetHpOffset());
		}
		hit.SetComboCount(count);
	}
}
