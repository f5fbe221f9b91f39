/*
 * The drops of a battle session: whether this battle type drops (its battleInfo and the battle of
 * the chain now fought change nothing here).
 */
public class BattleDropManager
{
	bool isDrop_ = true;

	public BattleDropManager(JsonValue battleInfo)
	{
	}

	public void SetIsDrop(bool isDrop)
	{
		isDrop_ = isDrop;
	}

	public void UpdateBattleCount(int battleCount)
	{
	}

	public bool IsDrop()
	{
		return isDrop_;
	}
}
