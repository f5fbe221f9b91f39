/*
 * The battle's tuning values ("param" of the battle JSON, e.g. {"critHurt":1500}), and the integer
 * rounding that battle sums use.
 */
public class BattleParam
{
	JsonValue param_;

	public BattleParam(JsonValue param)
	{
		param_ = param;
	}

	public int GetValue(string key, int def)
	{
		return JsonUtility.GetInt(param_, key, def);
	}

	/// <summary>Truncates toward zero, so a random index scaled by a count stays below it.</summary>
	public static int GetInt(double value)
	{
		return (int)value;
	}
}
