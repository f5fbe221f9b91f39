/*
 * The leaderboards: the board a rank reply and its rows belong to.
 */
namespace Base
{
	public enum RankId
	{
		level,
		popularity,
		combatPower,
		arena,
		eidolon,
		story_star_lv,
		guild
	}
}
