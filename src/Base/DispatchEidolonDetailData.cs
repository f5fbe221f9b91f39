/*
 * Stores only a companion id. Each getter looks up the companion and its guarded unit again in
 * EidolonManager and UnitManager, so results follow the current game state.
 */
namespace Base
{
	public class DispatchEidolonDetailData
	{
		private int mEidolonId; 
		
		public DispatchEidolonDetailData()
		{
			
		}
		
		public void RefreshData(int eidolonId)
		{
			mEidolonId = eidolonId;
		}

		public EidolonInfo GetEidolonInfo()
		{
			return EidolonManager.GetInstance().GetEidolonInfoMapByEidolonID(mEidolonId);
		}
		
		public UnitInfo GetEidolonDispatchUnit()
		{
			string unitId = GetEidolonInfo().GetGuardBuildingId();
			return UnitManager.GetInstance().GetUnitInfo(unitId);
		}
	}
}
