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

	List<float> battleSpeedUpRates_;

	/// <summary>The battle speeds of the speed button, from the key battleSpeedUpRates (a JSON array).</summary>
	public List<float> battleSpeedUpRates
	{
		get
		{
			if (battleSpeedUpRates_ == null)
			{
				battleSpeedUpRates_ = new List<float>();
				JsonValue rates = JsonUtility.ToObjectFromJS(GetGameValueByKey("battleSpeedUpRates"));
				for (int i = 0; rates != null && i < rates.GetLength(); i++)
					battleSpeedUpRates_.Add(rates.Get(i).GetFloat());
			}
			return battleSpeedUpRates_;
		}
	}

	static readonly UnityEngine.Color[] qualityColors_ = { UnityEngine.Color.white, UnityEngine.Color.white,
		new UnityEngine.Color(0.2f, 0.85f, 0.2f), new UnityEngine.Color(0.2f, 0.55f, 1f), new UnityEngine.Color(0.8f, 0.3f, 1f),
		new UnityEngine.Color(1f, 0.55f, 0.1f), new UnityEngine.Color(1f, 0.2f, 0.2f) };

	/// <summary>The colour of an item name of that quality (0–6: white, white, green, blue, purple, orange, red).</summary>
	public UnityEngine.Color GetQualityColor(int quality)
	{
		return qualityColors_[quality];
	}

	/// <summary>Hero equipment ids are 60000–69999.</summary>
	public bool IsEquipmentById(int id)
	{
		return id >= 60000 && id <= 69999;
	}

	/// <summary>The hour of the day (local time) at which the temporary bag is cleared.</summary>
	public int GetClearTempBagTime()
	{
		return int.Parse(GetGameValueByKey("clearTempBagTime"));
	}

	static readonly UnityEngine.Color[] eidolonQualityColors_ = { UnityEngine.Color.white, new UnityEngine.Color(0.3f, 0.85f, 0.3f),
		new UnityEngine.Color(0.25f, 0.65f, 1f), new UnityEngine.Color(0.75f, 0.35f, 1f), new UnityEngine.Color(1f, 0.6f, 0.1f) };

	/// <summary>The colour of an eidolon quality (or star) 1–5: white, green, blue, purple, orange.</summary>
	public UnityEngine.Color GetEidolonQualityColor(int quality)
	{
		return eidolonQualityColors_[quality - 1];
	}

	/// <summary>Whether the extreme summon pool is shown: the config's "summonExtreceIsShow" is 1.</summary>
	public bool summonExtreceIsShow
	{
		get { return GetGameValueByKey("summonExtreceIsShow") == "1"; }
		set { values_["summonExtreceIsShow"] = value ? "1" : "0"; }
	}

	/// <summary>The player's log of the fishing session of a scene, in the player's own folder.</summary>
	public static string GetFishLogPath(string userId, int sceneId)
	{
		return System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "fish_" + userId + "_" + sceneId + ".json");
	}
}
