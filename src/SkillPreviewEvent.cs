/*
 * One skill of the skill preview (a row of the preview config): the caster's model and nature, the
 * places taken on each side ("attackPos"/"defendPos", six characters, '0' = empty), and the cast to
 * play ("skillEvent", a battle event whose data may hold the targets' before and after states). The
 * rows go round: the next of the last is the first.
 */
using System.Collections.Generic;

public class SkillPreviewEvent
{
	JsonValue json_;
	List<SkillPreviewEvent> all_;
	int index_;

	public SkillPreviewEvent(JsonValue json, List<SkillPreviewEvent> all)
	{
		json_ = json;
		all_ = all;
		index_ = all.Count;
	}

	public int GetId() { return JsonUtility.GetInt(json_, "id", 0); }
	public int GetNature() { return JsonUtility.GetInt(json_, "nature", 1); }
	public string GetName() { return JsonUtility.GetString(json_, "name", string.Empty); }
	public string GetAttackPos() { return JsonUtility.GetString(json_, "attackPos", string.Empty); }
	public string GetDefendPos() { return JsonUtility.GetString(json_, "defendPos", string.Empty); }

	/// <summary>A new copy of the cast each time: the preview rewrites its ids and hp.</summary>
	public TBSkillEvent CreateSkillEvent()
	{
		return new TBSkillEvent(json_.Get("skillEvent"));
	}

	public SkillPreviewEvent GetNextPSkillEvent()
	{
		return all_[(index_ + 1) % all_.Count];
	}

	public SkillPreviewEvent GetPrePSkillEvent()
	{
		return all_[(index_ + all_.Count - 1) % all_.Count];
	}
}
