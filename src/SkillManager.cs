/*
 * The skill table by skill id, from res/config/SkillConfig.json.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class SkillManager
{
	static SkillManager instance_;
	readonly Dictionary<int, SkillConfig> skills_ = new Dictionary<int, SkillConfig>();

	/// <summary>
	/// The table is read once, when the instance is first asked for; each row of "root" is turned
	/// back into JSON text and deserialized into a SkillConfig.
	/// </summary>
	SkillManager()
	{
		JsonValue root = BJUtility.LoadJsonConfig("SkillConfig").Get("root");
		for (int i = 0; i < root.GetLength(); i++)
		{
			SkillConfig config = JsonConvert.DeserializeObject<SkillConfig>(root.Get(i).ToString());
			// A later row with the same id replaces an earlier one.
			skills_[config.id] = config;
		}
	}

	public static SkillManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new SkillManager();
		return instance_;
	}

	/// <summary>The row of that id, or null.</summary>
	public SkillConfig GetSkillMapByID(int id)
	{
		SkillConfig config;
		// An id the table lacks gives null, not an empty row.
		return skills_.TryGetValue(id, out config) ? config : null;
	}
}
