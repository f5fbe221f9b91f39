/*
 * The player's hero (HeroInfo).
 */
using System.Collections.Generic;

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

	Dictionary<int, HeroEquipmentConfig> equipmentConfigs_;
	Dictionary<string, HeroEquipmentInfo> tempEquipmentMap_ = new Dictionary<string, HeroEquipmentInfo>();

	/// <summary>The config of that kind of equipment; null for an unknown type.</summary>
	public HeroEquipmentConfig GetEquipmentByType(int type)
	{
		if (equipmentConfigs_ == null)
			equipmentConfigs_ = BJUtility.LoadConfigById("GameConfigHeroEquipment", json => new HeroEquipmentConfig(json));
		HeroEquipmentConfig found;
		return equipmentConfigs_.TryGetValue(type, out found) ? found : null;
	}

	/// <summary>The equipment in the temporary bag, by id.</summary>
	public Dictionary<string, HeroEquipmentInfo> GetTempEquipmentMap()
	{
		return tempEquipmentMap_;
	}
}
