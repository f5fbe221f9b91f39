/*
 * The player's buildings by unit id (the login reply's "units" part, a list of UnitInfo JSON).
 */
using System.Collections.Generic;

public class UnitManager
{
	static UnitManager instance_;
	readonly Dictionary<string, UnitInfo> units_ = new Dictionary<string, UnitInfo>();

	public static UnitManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new UnitManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		units_.Clear();
		for (int i = 0; i < json.GetLength(); i++)
		{
			UnitInfo info = new UnitInfo();
			info.Init(json.Get(i));
			units_[info.GetUnitId()] = info;
		}
	}

	/// <summary>The building of that id; null when the player has none ("" = no building).</summary>
	public UnitInfo GetUnitInfo(string unitId)
	{
		UnitInfo info;
		return units_.TryGetValue(unitId, out info) ? info : null;
	}
}
