/*
 * The player's hero, the login reply's "hero" part: {charactorId, level, star}.
 */
public class HeroInfo
{
	int charactorId_;
	int level_;
	int star_;

	public void Init(JsonValue json)
	{
		charactorId_ = json.Get("charactorId").GetInt();
		level_ = json.Get("level").GetInt();
		star_ = json.Get("star").GetInt();
	}

	public int GetCharactorId()
	{
		return charactorId_;
	}

	public int GetLevel()
	{
		return level_;
	}

	public int GetStar()
	{
		return star_;
	}
}
