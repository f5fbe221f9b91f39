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
		texts_ = JsonConvert.DeserializeObject<Dictionary<string, string>>(
			File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "config", "language.json")));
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
