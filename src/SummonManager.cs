/*
 * The summon pools open to the player (the login reply's "summons" part, a list of Summon JSON)
 * and the pools' configs.
 */
using System.Collections.Generic;

public class SummonManager
{
	static SummonManager instance_;
	List<Summon> summons_ = new List<Summon>();
	Dictionary<int, SummonConfig> configs_;

	public static SummonManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new SummonManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		summons_.Clear();
		for (int i = 0; i < json.GetLength(); i++)
		{
			Summon summon = new Summon();
			summon.Init(json.Get(i));
			summons_.Add(summon);
		}
	}

	public List<Summon> GetSummonInfoes()
	{
		return summons_;
	}

	/// <summary>The config of that pool; null for an unknown id.</summary>
	public SummonConfig GetSummonConfig(int id)
	{
		if (configs_ == null)
			configs_ = BJUtility.LoadConfigById("GameConfigSummon", json => new SummonConfig(json));
		SummonConfig found;
		return configs_.TryGetValue(id, out found) ? found : null;
	}
}
