/*
 * The game's shared helpers: configs from the shipped data, children and components of objects,
 * quality stars, times and layers.
 */
using System;
using System.IO;
using UnityEngine;

public static class BJUtility
{
	/// <summary>The config file res/config/&lt;name&gt;.json: {"root":[rows]}.</summary>
	public static JsonValue LoadJsonConfig(string name)
	{
		return JsonValue.Parse(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "config", name + ".json")));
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
}
