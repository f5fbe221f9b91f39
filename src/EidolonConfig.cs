/*
 * One eidolon species, a row of res/config/GameConfigEidolon.json: {id, nature, quality, nickName}
 * (nickName is a text key).
 */
public class EidolonConfig
{
	int id_;
	int nature_;
	int quality_;
	string nickName_;

	public EidolonConfig(JsonValue json)
	{
		id_ = json.Get("id").GetInt();
		nature_ = json.Get("nature").GetInt();
		quality_ = json.Get("quality").GetInt();
		nickName_ = json.Get("nickName").GetString();
	}

	public int GetId()
	{
		return id_;
	}

	public int GetNature()
	{
		return nature_;
	}

	public int GetQuality()
	{
		return quality_;
	}

	public string GetNickName()
	{
		return nickName_;
	}
}
