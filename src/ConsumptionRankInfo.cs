/*
 * One row of a spending rank: the ranks it covers, the guild's name and the rewards of those ranks.
 */
using System.Collections.Generic;

public class ConsumptionRankInfo
{
	public int startRank;
	public int endRank;
	public string name;
	public List<KnapsackItem> Items;
}
