/*
 * The player's guild, the login reply's "guild" part: {societyId, name}.
 */
public class GuildInfo
{
	public readonly int societyId;
	public readonly string name;

	public GuildInfo(JsonValue json)
	{
		societyId = json.Get("societyId").GetInt();
		name = json.Get("name").GetString();
	}
}
