/*
 * The hero's promotion state: the hero can be promoted when EidolonTipManager lists its character id
 * among those to promote (the "eidolon_is_can_promote" tip covers the hero too).
 */
public class HeroDataManager
{
	static HeroDataManager instance_;

	public static HeroDataManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new HeroDataManager();
		return instance_;
	}

	public bool IsPromote()
	{
		return EidolonTipManager.GetInstance().GetIsCanPromoteById(HeroManager.GetInstance().GetHeroInfo().GetCharactorId());
	}
}
