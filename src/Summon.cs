/*
 * One summon pool open to the player, an entry of the login reply's "summons" part: {summonId}.
 */
public class Summon
{
	int summonId_;

	public void Init(JsonValue json)
	{
		summonId_ = json.Get("summonId").GetInt();
	}

	public SummonConfig GetSummonConfig()
	{
		return SummonManager.GetInstance().GetSummonConfig(summonId_);
	}
}
