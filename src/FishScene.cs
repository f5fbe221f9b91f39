/*
 * The fishing scene: its objects (the FishScene prefab) hold the FishManager; once loaded it starts
 * the session of the scene config sceneId.
 */
public class FishScene : HTScene
{
	public const string SCENE_NAME = "FishScene";
	int sceneId_;

	public void Init(int sceneId)
	{
		Init(SCENE_NAME);
		sceneId_ = sceneId;
	}

	public override void OnPostLoad(HTScene lastScene)
	{
		FishManager.GetInstance().Init(sceneId_);
	}
}
