/*
 * Switches between the game's scenes: the current scene is unloaded (its objects go, the ones kept
 * with DontDestroyOnLoad stay), then the next one is loaded and told which scene it came from.
 * end_scene tells the objects of the scene that ends which scene comes (before they go).
 */
using UnityEngine.SceneManagement;

public class HTSceneManager
{
	static HTSceneManager instance_;
	HTScene curScene_;

	public static HTSceneManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new HTSceneManager();
		return instance_;
	}

	public HTScene GetCurScene()
	{
		return curScene_;
	}

	public void LoadScene(HTScene nextScene)
	{
		HTScene lastScene = curScene_;
		if (lastScene != null)
		{
			lastScene.OnPreUnLoad(nextScene);
			lastScene.OnPostUnLoad();
		}
		EventNotificationCenter.GetInstance().Broadcast<HTScene>("end_scene", nextScene);
		SceneManager.LoadScene(nextScene.GetName());
		curScene_ = nextScene;
		nextScene.OnPreLoad();
		nextScene.OnPostLoad(lastScene);
	}
}
