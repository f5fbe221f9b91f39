/*
 * The player's hero, the login reply's "hero" part: {charactorId, level, star, equipmentIds:[worn ids]}.
 */
using System.Collections.Generic;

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
		for (int i = 0; i < json.Get("equipmentIds").GetLength(); i++)
			equipmentIds_.Add(json.Get("equipmentIds").Get(i).GetInt());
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

	readonly List<int> equipmentIds_ = new List<int>();

	/// <summary>The equipment the hero wears.</summary>
	public List<int> GetEquipmentIds()
	{
		return equipmentIds_;
	}
}
