/*
 * The player's account: id and VIP level, from the login reply's "player" part
 * {gpId, vipLevel}.
 */
public class PlayerInfo
{
	static PlayerInfo instance_;
	string gpId_ = "";
	int vipLevel_;

	public static PlayerInfo GetInstance()
	{
		if (instance_ == null)
			instance_ = new PlayerInfo();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		gpId_ = json.Get("gpId").GetString() ?? "";
		vipLevel_ = json.Get("vipLevel").GetInt();
	}

	public string GetGpId()
	{
		return gpId_;
	}

	public int GetVipLevel()
	{
		return vipLevel_;
	}
}
