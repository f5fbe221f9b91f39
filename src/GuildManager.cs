/*
 * The player's guild (the login reply's "guild" part; none when it is missing or null).
 */
public class GuildManager
{
	static GuildManager instance_;
	GuildInfo guildInfo_;

	public static GuildManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new GuildManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		guildInfo_ = json.IsNull() ? null : new GuildInfo();
	}

	/// <summary>The player's guild; null when the player has none.</summary>
	public GuildInfo GetGuildInfo()
	{
		return guildInfo_;
	}
}
