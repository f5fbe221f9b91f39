/*
 * The player's eidolons by id (the login reply's "eidolons" part, a list of EidolonInfo JSON) and
 * the eidolon species configs.
 */
using System.Collections.Generic;

public class EidolonManager
{
	static EidolonManager instance_;
	Dictionary<int, EidolonInfo> eidolonInfoMap_ = new Dictionary<int, EidolonInfo>();
	Dictionary<int, EidolonConfig> configs_;

	public static EidolonManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new EidolonManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		eidolonInfoMap_.Clear();
		for (int i = 0; i < json.GetLength(); i++)
		{
			EidolonInfo info = new EidolonInfo();
			info.Init(json.Get(i));
			ChangeEidolonInfo(info);
		}
	}

	public Dictionary<int, EidolonInfo> GetEidolonInfoMap()
	{
		return eidolonInfoMap_;
	}

	/// <summary>The player's eidolon of that id; null when the player doesn't have it.</summary>
	public EidolonInfo GetEidolonInfoMapByEidolonID(int id)
	{
		EidolonInfo info;
		return eidolonInfoMap_.TryGetValue(id, out info) ? info : null;
	}

	public void ChangeEidolonInfo(EidolonInfo info)
	{
		eidolonInfoMap_[info.GetEidolonID()] = info;
	}

	public bool IsLimitMaxLv(EidolonInfo info)
	{
		return info.GetLevel() >= GlobalConfig.GetInstance().GetEidolonMaxLevel();
	}

	/// <summary>How far the eidolon is towards its next level, 0 to 1.</summary>
	public float GetCurrentEidolonExpPercent(int id)
	{
		EidolonInfo info = GetEidolonInfoMapByEidolonID(id);
		if (info == null || info.GetNextExp() <= 0)
			return 0f;
		return System.Math.Min(1f, (float)info.GetExp() / info.GetNextExp());
	}

	/// <summary>The species config of that id; null for an unknown id.</summary>
	public EidolonConfig GetEidolonConfig(int id)
	{
		if (configs_ == null)
			configs_ = BJUtility.LoadConfigById("GameConfigEidolon", json => new EidolonConfig(json));
		EidolonConfig found;
		return configs_.TryGetValue(id, out found) ? found : null;
	}

	bool isWaitLotTip_;

	/// <summary>Set while a draw plays out: the tips of what it wins wait until it is cleared.</summary>
	public void SetIsWaitLotTip(bool wait)
	{
		isWaitLotTip_ = wait;
	}

	public bool GetIsWaitLotTip()
	{
		return isWaitLotTip_;
	}

	/// <summary>The tip dots of the player's eidolon of that id; null when the player doesn't have it.</summary>
	public EidolonInfoTipHandler GetTipHandler(int id)
	{
		return GetEidolonInfoMapByEidolonID(id) != null ? new EidolonInfoTipHandler() : null;
	}
}
