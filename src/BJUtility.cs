/*
 * The game's shared helpers: configs from the shipped data, children and components of objects,
 * quality stars, times and layers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class BJUtility
{
	/// <summary>The config file res/config/&lt;name&gt;.json: {"root":[rows]}.</summary>
	public static JsonValue LoadJsonConfig(string name)
	{
		return JsonValue.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "config", name + ".json")));
	}

	/// <summary>The rows of the config &lt;name&gt; made into T, by their "id".</summary>
	public static Dictionary<int, T> LoadConfigById<T>(string name, Func<JsonValue, T> make)
	{
		Dictionary<int, T> configs = new Dictionary<int, T>();
		JsonValue root = LoadJsonConfig(name).Get("root");
		for (int i = 0; i < root.GetLength(); i++)
			configs[root.Get(i).Get("id").GetInt()] = make(root.Get(i));
		return configs;
	}

	public static void ClearChild(GameObject go)
	{
		foreach (Transform child in go.transform)
			GameObject.Destroy(child.gameObject);
	}

	public static T AddComponentIfNull<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	/// <summary>The mini star row of a quality: one star for each.</summary>
	public static string CreateQualityStarMini(int star)
	{
		return new string('★', star);
	}

	/// <summary>The UTC time of a unix time in milliseconds.</summary>
	public static DateTime ToDataTime(long unixMs)
	{
		return DateTimeOffset.FromUnixTimeMilliseconds(unixMs).UtcDateTime;
	}

	public static void WriteJsonToFile(JsonValue json, string path)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
		File.WriteAllText(path, json.ToString());
	}

	/// <summary>Moves the object (and with recursive its whole tree) to the named layer.</summary>
	public static void ChangeLayer(GameObject go, string layer, bool recursive)
	{
		int l = LayerMask.NameToLayer(layer);
		if (recursive)
			NGUITools.SetLayer(go, l);
		else
			go.layer = l;
	}
}
