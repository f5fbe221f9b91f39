/*
 * Hits, and heals its caster by valueData vampire per mille of the hurt (the vampire extra).
 */
public class TBVampireSkill : TBNormalSkill
{
	public TBVampireSkill(TBLogicAgent agent, SkillInfo skillInfo) : base(agent, skillInfo)
	{
	}

	protected override void DoEffect(TBLogicAgent target, TBSkillEvent hit)
	{
		int hurt = agent_.Hurt(target, GetRate(), IsMagic(), hit);
		if (hurt > 0)
			agent_.AddExtraHp(hit, SkillKey.VAMPIRE_KEY, skillInfo_.GetId(), agent_, BattleParam.GetInt(hurt * GetValue("vampire", 500) / 1000d));
	}
}
