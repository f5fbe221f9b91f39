/*
 * The views of the player's buildings (a UnitController for each building of UnitManager) and the
 * building the player has open.
 */
using System.Collections.Generic;

public class UnitViewManager
{
	static UnitViewManager instance_;
	readonly Dictionary<string, UnitController> controllers_ = new Dictionary<string, UnitController>();
	UnitController curUnit_;

	public static UnitViewManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new UnitViewManager();
		return instance_;
	}

	/// <summary>The view of that building; null when the player has no such building.</summary>
	public UnitController GetUnitControllerById(string unitId)
	{
		if (UnitManager.GetInstance().GetUnitInfo(unitId) == null)
			return null;
		UnitController controller;
		if (!controllers_.TryGetValue(unitId, out controller))
			controllers_[unitId] = controller = new UnitController(unitId);
		return controller;
	}

	/// <summary>The building the player has open; null when none is.</summary>
	public UnitController GetCurUnit()
	{
		return curUnit_;
	}

	public void SetCurUnit(string unitId)
	{
		curUnit_ = GetUnitControllerById(unitId);
	}
}
