/*
 * Answers the detail panel's questions about one companion. It reads DispatchEidolonDetailData and
 * turns ids into display text through KnapsackManager and LanguageManager.
 */
namespace Base
{
	public class DispatchEidolonDetailBLL
	{
		private DispatchEidolonDetailData mData;
		
		public DispatchEidolonDetailBLL()
		{
			mData = new DispatchEidolonDetailData();
		}
		
		public void RefreshData(int eidolonId)
		{
			mData.RefreshData(eidolonId);
		}
		
		public string GetEidolonName()
		{
			return KnapsackManager.GetInstance().GetItemName(mData.GetEidolonInfo().GetEidolonID());
		}
		
		public int GetEidolonId()
		{
			return mData.GetEidolonInfo().GetEidolonID();
		}
		
		public string GetEidolonAddress()
		{
			if (mData.GetEidolonDispatchUnit() != null)
			{
				// The address is the localized "building_<unitType>_name" text followed by the
				// unit's extra name; it is empty when no guarded unit is found.
				return LanguageManager.GetInstance().GetText("building_" + mData.GetEidolonDispatchUnit().GetUnitType() + "_name") + mData.GetEidolonDispatchUnit().GetExtraName();
			}
			return string.Empty;
		}
		
		public string GetDispatchUnitType()
		{
			return mData.GetEidolonDispatchUnit().GetUnitType();
		}
		
		public UnitInfo GetUnitInfo()
		{
			return mData.GetEidolonDispatchUnit();
		}
	}
}
