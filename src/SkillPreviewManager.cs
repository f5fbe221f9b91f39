/*
 * The skills of the skill preview, from the preview config (PreviewBattle's configJsonName), and the
 * one on show.
 */
using System.Collections.Generic;

public class SkillPreviewManager
{
	const string CONFIG_NAME = "SkillEditorConfig/PreviewConfig";

	static SkillPreviewManager instance_;

	List<SkillPreviewEvent> events_ = new List<SkillPreviewEvent>();
	SkillPreviewEvent curEvent_;

	public static SkillPreviewManager GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new SkillPreviewManager();
			JsonValue rows = BJUtility.LoadJsonConfig(CONFIG_NAME).Get("root");
			for (int i = 0; i < rows.GetLength(); i++)
				instance_.events_.Add(new SkillPreviewEvent(rows.Get(i), instance_.events_));
		}
		return instance_;
	}

	/// <summary>The first skill of that caster's model goes on show.</summary>
	public void SetCurPSkillEvent(int roleId)
	{
		curEvent_ = events_.Find(e => e.GetId() == roleId);
	}

	public SkillPreviewEvent GetCurPSkillEvent()
	{
		return curEvent_;
	}
}
