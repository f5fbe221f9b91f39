/*
 * Starts a preview battle on Start: sets debug logging, selects roleId's skill event in
 * SkillPreviewManager, then starts the battle on the shared TBDPlayerModel with a null argument.
 */
using UnityEngine;

public class PreviewBattle : MonoBehaviour {

	protected const string configJsonName = "SkillEditorConfig/PreviewConfig";

	protected TBDPlayerModel player;

	public int roleId = 70001;
	protected bool enableLog = true;

	void Start()
	{
		BJDebug.EnableDebug = enableLog;
		SkillPreviewManager skillManager = SkillPreviewManager.GetInstance();
		skillManager.SetCurPSkillEvent(roleId);
		player = TBDPlayerModel.GetInstance();
		player.StartBattle(null);
	}
}
