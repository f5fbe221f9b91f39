/*
 * The keys of the server's login reply: the server's clock (unix seconds) and each manager's part
 * of the player's data (README, "Data").
 */
namespace Protocol
{
	public static class LoginReply
	{
		public const string SERVER_TIME = "serverTime";
		public const string PLAYER = "player";
		public const string ITEMS = "items";
		public const string ACTIVITY = "activity";
		public const string HERO = "hero";
		public const string EIDOLONS = "eidolons";
		public const string EIDOLON_TIPS = "eidolonTips";
		public const string EMBATTLE = "embattle";
		public const string ARENA = "arena";
		public const string MARRIAGE = "marriage";
		public const string VIP = "vip";
		public const string GUILD = "guild";
		public const string SUMMONS = "summons";
		public const string UNITS = "units";
		public const string FRIENDS = "friends";
	}
}
