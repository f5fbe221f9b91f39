/*
 * The game's JSON value, over Newtonsoft.Json. Get on a missing key or index, or on a JSON null,
 * gives a JsonNull, never null. ToString of a string gives its raw text, of anything else its
 * compact JSON; GetString of a number gives its digits.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JsonValue
{
	protected JToken token_;

	public JsonValue()
	{
		token_ = new JObject();
	}

	protected JsonValue(JToken token)
	{
		token_ = token;
	}

	public static JsonValue Array()
	{
		return new JsonValue(new JArray());
	}

	public static JsonValue Object()
	{
		return new JsonValue(new JObject());
	}

	public static JsonValue Parse(string json)
	{
		return Wrap(JToken.Parse(json));
	}

	static JsonValue Wrap(JToken token)
	{
		return token == null || token.Type == JTokenType.Null ? new JsonNull() : new JsonValue(token);
	}

	static JToken ToToken(object value)
	{
		if (value is JsonValue json)
			return json.token_ ?? JValue.CreateNull();
		return value == null ? JValue.CreateNull() : JToken.FromObject(value);
	}

	public JsonValue Get(string key)
	{
		return Wrap(token_ is JObject o ? o[key] : null);
	}

	public JsonValue Get(int index)
	{
		return Wrap(token_ is JArray a && index >= 0 && index < a.Count ? a[index] : null);
	}

	public bool IsNull()
	{
		return token_ == null || token_.Type == JTokenType.Null;
	}

	public bool IsArray()
	{
		return token_ is JArray;
	}

	public bool HasKey(string key)
	{
		return token_ is JObject o && o.ContainsKey(key);
	}

	/// <summary>The count of an array's items or an object's keys; 0 for anything else.</summary>
	public int GetLength()
	{
		return token_ is JContainer c ? c.Count : 0;
	}

	public string[] GetKeys()
	{
		return token_ is JObject o ? o.Properties().Select(p => p.Name).ToArray() : new string[0];
	}

	double GetNumber()
	{
		if (!(token_ is JValue v) || v.Value == null)
			return 0;
		if (v.Value is bool b)
			return b ? 1 : 0;
		double d;
		return double.TryParse(v.ToString(CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
	}

	public int GetInt()
	{
		return (int)GetLong();
	}

	public long GetLong()
	{
		if (token_ is JValue v && (v.Value is long || v.Value is int))
			return System.Convert.ToInt64(v.Value);
		return (long)GetNumber();
	}

	public ulong GetULong()
	{
		if (token_ is JValue v && v.Value is BigInteger big)
			return (ulong)big;
		ulong u;
		if (token_ is JValue s && ulong.TryParse(s.ToString(CultureInfo.InvariantCulture), out u))
			return u;
		return (ulong)GetLong();
	}

	public float GetFloat()
	{
		return (float)GetNumber();
	}

	public bool GetBoolean()
	{
		if (token_ is JValue v && v.Value is string s)
			return s == "true" || s == "1";
		return GetNumber() != 0;
	}

	public string GetString()
	{
		return IsNull() ? null : ToString();
	}

	/// <summary>Sets the key of an object to the value (a JsonValue, or a plain value).</summary>
	public void Add(string key, object value)
	{
		((JObject)token_)[key] = ToToken(value);
	}

	/// <summary>Appends to an array.</summary>
	public void Add(JsonValue item)
	{
		((JArray)token_).Add(ToToken(item));
	}

	public void Remove(string key)
	{
		if (token_ is JObject o)
			o.Remove(key);
	}

	public override string ToString()
	{
		if (IsNull())
			return "";
		if (token_.Type == JTokenType.String)
			return (string)token_;
		return token_.ToString(Formatting.None);
	}
}
