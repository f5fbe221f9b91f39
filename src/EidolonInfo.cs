/*
 * One of the player's eidolons, from the server: {eidolonId, level, star, runeLv, exp, nextExp,
 * guardBuildingId, runes} (guardBuildingId "" = guards no building; runes {"<slot>":rune id}).
 */
using System.Collections.Generic;

public class EidolonInfo
{
	int eidolonId_;
	int level_;
	int star_;
	int runeLv_;
	int exp_;
	int nextExp_;
	string guardBuildingId_ = "";

	public void Init(JsonValue json)
	{
		eidolonId_ = json.Get("eidolonId").GetInt();
		level_ = json.Get("level").GetInt();
		star_ = json.Get("star").GetInt();
		runeLv_ = json.Get("runeLv").GetInt();
		exp_ = json.Get("exp").GetInt();
		nextExp_ = json.Get("nextExp").GetInt();
		guardBuildingId_ = json.Get("guardBuildingId").GetString() ?? "";
		InitRunes(json.Get("runes"));
	}

	public int GetEidolonID()
	{
		return eidolonId_;
	}

	public int GetLevel()
	{
		return level_;
	}

	public int GetStar()
	{
		return star_;
	}

	public int GetRuneLv()
	{
		return runeLv_;
	}

	public int GetExp()
	{
		return exp_;
	}

	public int GetNextExp()
	{
		return nextExp_;
	}

	public string GetGuardBuildingId()
	{
		return guardBuildingId_;
	}

	Dictionary<int, EidolonRuneInfo> runeInfo_ = new Dictionary<int, EidolonRuneInfo>();

	void InitRunes(JsonValue runes)
	{
		runeInfo_.Clear();
		foreach (string slot in runes.GetKeys())
			runeInfo_[int.Parse(slot)] = new EidolonRuneInfo(runes.Get(slot).GetInt());
	}

	/// <summary>The runes set in the eidolon's slots, by slot.</summary>
	public Dictionary<int, EidolonRuneInfo> GetRuneInfo()
	{
		return runeInfo_;
	}
}
