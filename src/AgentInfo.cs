/*
 * A fighter's data from its hero JSON: name, model, nature, hp and max hp, the props (attack,
 * defend, crit and dodge per mille) that buffs may change, its normal attack, its skills, and its
 * suit skill with the suit form's skills (the suit skill's valueData.extraData.suitData).
 */
using System.Collections.Generic;

public class AgentInfo
{
	public const int ATTACK = 0;
	public const int DEFEND = 1;
	public const int CRIT = 2;
	public const int DODGE = 3;
	static readonly string[] PROP_KEYS = { "attack", "defend", "crit", "dodge" };

	string name_;
	int modelId_;
	int nature_;
	int hp_;
	int maxHp_;
	int[] props_ = new int[PROP_KEYS.Length];
	SkillInfo normalSkill_;
	List<SkillInfo> skills_ = new List<SkillInfo>();
	SkillInfo suitSkill_;
	SkillInfo suitNormalSkill_;
	List<SkillInfo> suitSkills_ = new List<SkillInfo>();

	public AgentInfo(int modelId, int hp, int nature)
	{
		modelId_ = modelId;
		hp_ = maxHp_ = hp;
		nature_ = nature;
	}

	public AgentInfo(JsonValue json)
	{
		Read(json);
		normalSkill_ = ReadSkills(json, skills_);
		if (!json.Get("suitSkill").IsNull())
		{
			suitSkill_ = new SkillInfo(json.Get("suitSkill"));
			suitNormalSkill_ = ReadSkills(suitSkill_.GetSkillValueData().Get("extraData").Get("suitData"), suitSkills_);
		}
	}

	/// <summary>The suit form: the hero's data with what suitData gives in place of it, at full hp.</summary>
	public static AgentInfo CreateAttributeAgent(JsonValue heroJson, JsonValue suitData)
	{
		AgentInfo info = new AgentInfo(heroJson);
		info.Read(suitData);
		info.hp_ = info.maxHp_;
		return info;
	}

	void Read(JsonValue json)
	{
		name_ = JsonUtility.GetString(json, "name", name_);
		modelId_ = JsonUtility.GetInt(json, "modelId", modelId_);
		nature_ = JsonUtility.GetInt(json, "nature", nature_);
		maxHp_ = JsonUtility.GetInt(json, "maxHp", maxHp_);
		hp_ = JsonUtility.GetInt(json, "hp", maxHp_);
		for (int i = 0; i < PROP_KEYS.Length; i++)
			props_[i] = JsonUtility.GetInt(json, PROP_KEYS[i], props_[i]);
	}

	/// <summary>Fills the list from "skills" and gives "normalSkill", or the default normal attack.</summary>
	SkillInfo ReadSkills(JsonValue json, List<SkillInfo> skills)
	{
		for (int i = 0; i < json.Get("skills").GetLength(); i++)
			skills.Add(new SkillInfo(json.Get("skills").Get(i)));
		if (json.Get("normalSkill").IsNull())
			return new SkillInfo(JsonUtility.GetInt(json, "modelId", modelId_), json.Get("isLong").GetInt() > 0);
		return new SkillInfo(json.Get("normalSkill"));
	}

	public string GetName() { return name_; }
	public int GetModelId() { return modelId_; }
	public int GetNature() { return nature_; }
	public int GetHp() { return hp_; }
	public int GetMaxHp() { return maxHp_; }
	public int GetProp(int prop) { return props_[prop]; }
	public SkillInfo GetNormalSkill() { return normalSkill_; }
	public List<SkillInfo> GetSkillMap() { return skills_; }
	public SkillInfo GetSuitSkill() { return suitSkill_; }
	public SkillInfo GetSuitNormalSkill() { return suitNormalSkill_; }
	public List<SkillInfo> GetSuitSkillMap() { return suitSkills_; }

	/// <summary>Kept within 0 … max hp.</summary>
	public void SetHp(int hp)
	{
		hp_ = hp < 0 ? 0 : (hp > maxHp_ ? maxHp_ : hp);
	}

	public void ChangeProp(int prop, int value)
	{
		props_[prop] += value;
	}

	public override string ToString()
	{
		return name_ + " model " + modelId_ + " hp " + hp_ + "/" + maxHp_ + " props " + string.Join(",", props_);
	}
}
