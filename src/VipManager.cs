/*
 * The player's VIP standing beyond its level: the VIP score, from the login reply's "vip" part
 * {score}. It caps a single marriage gift.
 */
public class VipManager
{
	static VipManager instance_;
	int score_;

	public static VipManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new VipManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		score_ = json.Get("score").GetInt();
	}

	public int GetVipScore()
	{
		return score_;
	}
}
