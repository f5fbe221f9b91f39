/*
 * Reads JSON text, and a key of a JSON object with a default for a missing or null value.
 */
using Newtonsoft.Json;

public static class JsonUtility
{
	/// <summary>The parsed value, or null for text that is empty or not JSON.</summary>
	public static JsonValue ToObjectFromJS(string json)
	{
		if (string.IsNullOrEmpty(json))
			return null;
		try
		{
			return JsonValue.Parse(json);
		}
		catch (JsonReaderException)
		{
			return null;
		}
	}

	public static int GetInt(JsonValue json, string key, int def)
	{
		if (json == null || json.Get(key).IsNull())
			return def;
		return json.Get(key).GetInt();
	}

	public static string GetString(JsonValue json, string key, string def)
	{
		if (json == null || json.Get(key).IsNull())
			return def;
		return json.Get(key).GetString();
	}
}
