/*
 * The game's texts by key, from res/config/language.json ({"key":"text",…}). A key the table lacks
 * gives the key itself.
 */
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class LanguageManager
{
	static LanguageManager instance_;
	readonly Dictionary<string, string> texts_;

	LanguageManager()
	{
		string file = Path.Combine(Application.streamingAssetsPath, "config", "language.json");
		texts_ = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file))
			: new Dictionary<string, string>();
	}

	public static LanguageManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new LanguageManager();
		return instance_;
	}

	public string GetText(string key)
	{
		string text;
		return key != null && texts_.TryGetValue(key, out text) ? text : key;
	}
}
