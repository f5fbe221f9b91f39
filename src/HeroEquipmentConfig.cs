/*
 * A kind of hero equipment, a row of res/config/GameConfigHeroEquipment.json: {id, star}.
 */
public class HeroEquipmentConfig
{
	int star_;

	public HeroEquipmentConfig(JsonValue json)
	{
		star_ = json.Get("star").GetInt();
	}

	public int GetStar()
	{
		return star_;
	}
}
