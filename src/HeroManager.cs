/*
 * The player's hero (HeroInfo).
 */
public class HeroManager
{
	static HeroManager instance_;
	HeroInfo heroInfo_ = new HeroInfo();

	public static HeroManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new HeroManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		heroInfo_ = new HeroInfo();
		heroInfo_.Init(json);
	}

	public HeroInfo GetHeroInfo()
	{
		return heroInfo_;
	}

	public int GetLevel()
	{
		return heroInfo_.GetLevel();
	}
}
