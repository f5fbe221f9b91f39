/*
 * The drops of a battle session: the battle JSON's battleInfo, whether this battle type drops, and
 * the battle of the chain now fought.
 */
public class BattleDropManager
{
	JsonValue battleInfo_;
	bool isDrop_ = true;
	int battleCount_;

	public BattleDropManager(JsonValue battleInfo)
	{
		battleInfo_ = battleInfo;
	}

	public void SetIsDrop(bool isDrop)
	{
		isDrop_ = isDrop;
	}

	public void UpdateBattleCount(int battleCount)
	{
		battleCount_ = battleCount;
	}

	public bool IsDrop()
	{
		return isDrop_;
	}
}
