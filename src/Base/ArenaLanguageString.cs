/*
 * The language keys of the arena's captions, as a lazily created singleton.
 */
namespace Base
{
	/// <summary>
	/// Holds five readonly key strings, each equal to its own field name (arena_rank_title holds
	/// "arena_rank_title"); GetInstance creates the shared instance on its first call and returns
	/// that same object on every later call.
	/// </summary>
	public class ArenaLanguageString
	{
		public readonly string arena_main_opponent_combatpower = "arena_main_opponent_combatpower";
		public readonly string arena_main_opponent_fightbtn = "arena_main_opponent_fightbtn";
		public readonly string arena_rank_title = "arena_rank_title";
		public readonly string arena_rank_ranknow = "arena_rank_ranknow";
		public readonly string arena_rank_ranktop = "arena_rank_ranktop";

		private static ArenaLanguageString instance_ = null;

		public static ArenaLanguageString GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new ArenaLanguageString();
			}
			return instance_;
		}
	}
}
