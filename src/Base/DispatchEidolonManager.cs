/*
 * Tracks which building is currently being staffed and reads dispatch-related values from
 * GlobalConfig. Each construction makes the new object the one GetInstance returns. The name
 * prefixes it hands out select each building's copy of the widgets in list rows.
 */
using UnityEngine;

namespace Base
{
	public class DispatchEidolonManager
	{
		private const string MACROTIA_MAX_NUM = "macrotiaRelicMaxProduceNum";
		private const string PRE_SHRINE = "shrine_";
		private const string PRE_GOLD = "gold_";
		private const string PRE_MACROTIA = "Macrotia_";
		
		private static DispatchEidolonManager instance_ = null;
		
		private Transform goldCamera;
		
		private string mCurUnitId = string.Empty;
		
		/// <summary>
		/// Destroy is called on the previous instance before the new one replaces it.
		/// </summary>
		public DispatchEidolonManager(LSharpBehavior behavior)
		{
			if (instance_ != null)
			{
				instance_.Destroy();
			}
			instance_ = this;
		}
		
		private void Destroy()
		{
			
		}
		
		public static DispatchEidolonManager GetInstance()
		{
			return instance_;
		}
		
		public void Init()
		{
		}
		
		public void Clear()
		{
			
		}
		
		public Transform GetCameraObj()
		{
			return goldCamera;
		}
		
		/// <summary>
		/// An id set through SetCurUnitId takes priority. Otherwise the unit currently open in
		/// UnitViewManager is used, and an empty string is returned when there is none.
		/// </summary>
		public string GetCurUnitId()
		{
			if (mCurUnitId == null || mCurUnitId == string.Empty)
			{
				UnitController unit = UnitViewManager.GetInstance().GetCurUnit(); 
				if (unit != null)
				{
					return unit.GetUnitId();
				}
				return string.Empty;
			}
			return mCurUnitId;
		}
		
		public void SetCurUnitId(string unitId)
		{
			mCurUnitId = unitId;
		}
		
		// 获取从配置文件中读取对应的Json
		public JsonValue GetVipOpenList(string openList)
		{
			return JsonUtility.ToObjectFromJS(GlobalConfig.GetInstance().GetGameValueByKey(openList));
		}
		
		public int GetMacrotiaMaxProduceNum()
		{
			// These config readers use int.Parse, which throws when the stored text is not a whole
			// number.
			return int.Parse(GlobalConfig.GetInstance().GetGameValueByKey(MACROTIA_MAX_NUM));
		}
		
		public int GetShrineEveryUnitsExp()
		{
			return int.Parse(GlobalConfig.GetInstance().GetGameValueByKey("shrineExpPerUnit"));
		}
		
		public int GetShrineEveryTimeGetExp()
		{
			return int.Parse(GlobalConfig.GetInstance().GetGameValueByKey("shrineUnitMin"));
		}
		
		public int GetShrineMaxTimeGetExp()
		{
			return int.Parse(GlobalConfig.GetInstance().GetGameValueByKey("shrineUnitLimit"));
		}
		
		public string GetPreShrine()
		{
			return PRE_SHRINE;	
		}
		
		public string GetPreGold()
		{
			return PRE_GOLD;
		}
		
		public string GetPreMacrotia()
		{
			return PRE_MACROTIA;
		}
	}
}
