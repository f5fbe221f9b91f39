/*
 * The game's global settings: the rows {key, value} of res/config/GameConfigGlobal.json.
 */
using System.Collections.Generic;

public class GlobalConfig
{
	static GlobalConfig instance_;
	readonly Dictionary<string, string> values_ = new Dictionary<string, string>();

	GlobalConfig()
	{
		JsonValue root = BJUtility.LoadJsonConfig("GameConfigGlobal").Get("root");
		for (int i = 0; i < root.GetLength(); i++)
			values_[root.Get(i).Get("key").GetString()] = root.Get(i).Get("value").GetString();
	}

	public static GlobalConfig GetInstance()
	{
		if (instance_ == null)
			instance_ = new GlobalConfig();
		return instance_;
	}

	/// <summary>The value of the key, or null when the config has no such key.</summary>
	public string GetGameValueByKey(string key)
	{
		string value;
		return values_.TryGetValue(key, out value) ? value : null;
	}

	public int GetEidolonMaxLevel()
	{
		return int.Parse(GetGameValueByKey("eidolonMaxLevel"));
	}

	public int GetEidolonMaxStar()
	{
		return int.Parse(GetGameValueByKey("eidolonMaxStar"));
	}

	/// <summary>Eidolon ids are 70000–70999.</summary>
	public bool IsEidolonById(int id)
	{
		return id >= 70000 && id <= 70999;
	}

	/// <summary>The player's log of the fishing session of a scene, in the player's own folder.</summary>
	public static string GetFishLogPath(string userId, int sceneId)
	{
		return System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "fish_" + userId + "_" + sceneId + ".json");
	}
}
