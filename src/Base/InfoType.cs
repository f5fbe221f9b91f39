/*
 * Which of a player's infos a player menu (ArenaRankMenu) shows: info_arena is the arena's
 * defence team.
 */
namespace Base
{
	public enum InfoType
	{
		info_arena
	}
}
