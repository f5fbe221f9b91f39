/*
 * The player's arena data (ArenaHeroInfo), today's lucky ranks and the opponents to challenge, from
 * the login reply's "arena" part {rank, topRank, name, combatPower, luckyRanks:[ranks], opponents}.
 */
using System.Collections.Generic;

public class ArenaManager
{
	static ArenaManager instance_;
	ArenaHeroInfo heroInfo_ = new ArenaHeroInfo();
	readonly List<int> luckyRanks_ = new List<int>();
	JsonValue opponents_;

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
		opponents_ = json.Get("opponents");
	}

	/// <summary>The opponents offered on the arena screen: [{gpId, name, level, icon, arenaRank,
	/// battleCombat, vipLevel, connectId, equipmentIds, dragonId}].</summary>
	public JsonValue GetOpponents()
	{
		return opponents_;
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
