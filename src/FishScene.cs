/*
 * The fishing scene: it puts the FishScene prefab (with its FishManager) into the scene and starts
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
		AssetBundleLoad.Instance.CreateGameObject(SCENE_NAME).GetComponent<FishManager>().Init(sceneId_);
	}
}
