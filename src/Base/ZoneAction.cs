/*
 * An action of a zone, a row of res/config/GameConfigZoneAction.json (type 1: giving flowers):
 * what it costs, what it gives and how often a day it can be done.
 */
namespace Base
{
	public class ZoneAction
	{
		public int id;
		public int type;
		public int costMoney;
		public int intimacy;
		public int popularity;
		public int flower;
		public int dayMaxCount;
		public RewardInfo costinfo;
	}
}
