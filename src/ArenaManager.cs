/*
 * The player's arena data (ArenaHeroInfo) and today's lucky ranks, from the login reply's "arena"
 * part {rank, topRank, name, combatPower, luckyRanks:[ranks]}.
 */
using System.Collections.Generic;

public class ArenaManager
{
	static ArenaManager instance_;
	ArenaHeroInfo heroInfo_ = new ArenaHeroInfo();
	readonly List<int> luckyRanks_ = new List<int>();

	public static ArenaManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new ArenaManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		heroInfo_ = new ArenaHeroInfo();
		heroInfo_.Init(json);
		luckyRanks_.Clear();
		for (int i = 0; i < json.Get("luckyRanks").GetLength(); i++)
			luckyRanks_.Add(json.Get("luckyRanks").Get(i).GetInt());
	}

	public ArenaHeroInfo GetArenaHeroInfo()
	{
		return heroInfo_;
	}

	/// <summary>Whether the rank is one of today's lucky ranks.</summary>
	public bool CheckRankLuckyOrNot(int rank)
	{
		return luckyRanks_.Contains(rank);
	}
}
