/*
 * One of the player's buildings, from the login reply's "units" part: {unitId, unitType, extraName,
 * extra}. unitType names the building ("86104" gold, "86106" Macrotia, "86108" shrine); extra holds
 * what it yields now ({rate}).
 */
public class UnitInfo
{
	string unitId_;
	string unitType_;
	string extraName_;
	JsonValue extra_;

	public void Init(JsonValue json)
	{
		unitId_ = json.Get("unitId").GetString();
		unitType_ = json.Get("unitType").GetString();
		extraName_ = json.Get("extraName").GetString() ?? "";
		extra_ = json.Get("extra");
	}

	public string GetUnitId()
	{
		return unitId_;
	}

	public string GetUnitType()
	{
		return unitType_;
	}

	public string GetExtraName()
	{
		return extraName_;
	}

	public JsonValue GetExtraJson()
	{
		return extra_;
	}

	public void SetExtraJson(JsonValue extra)
	{
		extra_ = extra;
	}
}
