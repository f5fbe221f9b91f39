/*
 * Changes the cures its holder gets by value per mille.
 */
public class TBChangeCureBuff : TBLogicBuff
{
	public TBChangeCureBuff(TBLogicSkill skill) : base(skill)
	{
	}

	public override int ChangeCure(int cure)
	{
		return AddRate(cure);
	}
}
