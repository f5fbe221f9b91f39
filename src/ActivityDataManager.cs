/*
 * The state of the holiday activities: the firecrackers left to light and the server's time zone,
 * from the login reply's "activity" part {curFireNum, netTimeZone}.
 */
using System;

public class ActivityDataManager
{
	static ActivityDataManager instance_;

	public int curFireNum;
	/// <summary>The server's time zone, in hours from UTC.</summary>
	public int NetTimeZone;

	public static ActivityDataManager instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new ActivityDataManager();
			return instance_;
		}
	}

	public void Init(JsonValue json)
	{
		curFireNum = json.Get("curFireNum").GetInt();
		NetTimeZone = json.Get("netTimeZone").GetInt();
	}

	/// <summary>The server's clock as a date in the server's time zone.</summary>
	public DateTime GetNetTimeDate()
	{
		return new DateTime(1970, 1, 1).AddSeconds(GameManager.GetInstance().GetCurrentTime() + NetTimeZone * 3600L);
	}
}
