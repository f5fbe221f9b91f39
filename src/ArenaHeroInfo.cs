/*
 * The player's own arena entry, the login reply's "arena" part:
 * {rank, topRank, name, combatPower}.
 */
public class ArenaHeroInfo
{
	int rank_;
	int topRank_;
	string name_ = "";
	int combatPower_;

	public void Init(JsonValue json)
	{
		rank_ = json.Get("rank").GetInt();
		topRank_ = json.Get("topRank").GetInt();
		name_ = json.Get("name").ToString();
		combatPower_ = json.Get("combatPower").GetInt();
	}

	public string GetHeroRank()
	{
		return rank_.ToString();
	}

	/// <summary>The best rank the player ever had.</summary>
	public string GetHeroTopRank()
	{
		return topRank_.ToString();
	}

	public string GetHeroName()
	{
		return name_;
	}

	public int GetCombatPower()
	{
		return combatPower_;
	}
}
