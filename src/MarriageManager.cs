/*
 * The player's marriage: whether married, the weekly gift allowance and what was given, and the
 * wedding ring (its level, the points left to spend and the level of each ring-point type), from
 * the login reply's "marriage" part {isMarried, weeklyPayMoney, weeklyMoneyGiftCount, remainPoint,
 * ringLevel, points:{"<type>":level}}. The ring's props per level are rows of
 * res/config/GameConfigMarriageRing.json {level, battleProp:{key:value}}, the ring points' props per
 * type and level rows of res/config/GameConfigRingPointProp.json {id, level, battleProp}.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Base;

public class MarriageManager
{
	static MarriageManager instance_;
	public bool isMarried;
	public int weeklyPayMoney;
	public int weeklyMoneyGiftCount;
	public int mRemainPoint;
	public int mRingLevel;
	Dictionary<int, int> pointLevels_ = new Dictionary<int, int>();
	List<RingPointPropLevelConfig> pointConfigs_;
	List<RingPointPropLevelConfig> ringConfigs_;

	public static MarriageManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new MarriageManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		isMarried = json.Get("isMarried").GetBoolean();
		weeklyPayMoney = json.Get("weeklyPayMoney").GetInt();
		weeklyMoneyGiftCount = json.Get("weeklyMoneyGiftCount").GetInt();
		mRemainPoint = json.Get("remainPoint").GetInt();
		mRingLevel = json.Get("ringLevel").GetInt();
		pointLevels_.Clear();
		foreach (string type in json.Get("points").GetKeys())
			pointLevels_[int.Parse(type)] = json.Get("points").Get(type).GetInt();
	}

	/// <summary>The props of that ring-point type at that level; null past its highest level.</summary>
	public RingPointPropLevelConfig GetRingPointPropLevelConfig(int type, int level)
	{
		return PointConfigs().Find(c => c.id_ == type && c.level_ == level);
	}

	/// <summary>The ring-point types of the config, in its order.</summary>
	public List<int> GetRingPointTypes()
	{
		return PointConfigs().Select(c => c.id_).Distinct().ToList();
	}

	List<RingPointPropLevelConfig> PointConfigs()
	{
		if (pointConfigs_ == null)
			pointConfigs_ = LoadConfigs("GameConfigRingPointProp");
		return pointConfigs_;
	}

	/// <summary>The ring's props at that ring level; null for a level it doesn't have.</summary>
	public RingPointPropLevelConfig GetRingLevelConfig(int level)
	{
		if (ringConfigs_ == null)
			ringConfigs_ = LoadConfigs("GameConfigMarriageRing");
		return ringConfigs_.Find(c => c.level_ == level);
	}

	static List<RingPointPropLevelConfig> LoadConfigs(string name)
	{
		List<RingPointPropLevelConfig> configs = new List<RingPointPropLevelConfig>();
		JsonValue root = BJUtility.LoadJsonConfig(name).Get("root");
		for (int i = 0; i < root.GetLength(); i++)
			configs.Add(new RingPointPropLevelConfig(root.Get(i)));
		return configs;
	}

	public int GetPonitLevelByType(int type)
	{
		int level;
		return pointLevels_.TryGetValue(type, out level) ? level : 0;
	}

	public void SetPointLevel(int type, int level)
	{
		pointLevels_[type] = level;
	}

	/// <summary>The props that the spent ring points give: each type's props at its level, summed by key.</summary>
	public Dictionary<string, string> GetPointBattleMap()
	{
		Dictionary<string, decimal> sums = new Dictionary<string, decimal>();
		foreach (KeyValuePair<int, int> point in pointLevels_)
		{
			RingPointPropLevelConfig config = GetRingPointPropLevelConfig(point.Key, point.Value);
			if (config == null)
				continue;
			foreach (KeyValuePair<string, string> prop in config.battlePorpDic_)
			{
				decimal sum;
				sums.TryGetValue(prop.Key, out sum);
				sums[prop.Key] = sum + decimal.Parse(prop.Value, CultureInfo.InvariantCulture);
			}
		}
		Dictionary<string, string> map = new Dictionary<string, string>();
		foreach (KeyValuePair<string, decimal> sum in sums)
			map[sum.Key] = sum.Value.ToString("0.####", CultureInfo.InvariantCulture);
		return map;
	}
}
