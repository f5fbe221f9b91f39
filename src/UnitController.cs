/*
 * The view of one of the player's buildings (UnitViewManager): it passes what the server says about
 * the building on to its UnitInfo.
 */
public class UnitController
{
	readonly string unitId_;

	public UnitController(string unitId)
	{
		unitId_ = unitId;
	}

	public string GetUnitId()
	{
		return unitId_;
	}

	/// <summary>What the building yields now, {rate}, as the server gives it.</summary>
	public void SetUnitExtraInfo(JsonValue extra)
	{
		UnitManager.GetInstance().GetUnitInfo(unitId_).SetExtraJson(extra);
	}
}
