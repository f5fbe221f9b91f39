/*
 * Base of the game's scenes. HTSceneManager calls OnPreUnLoad/OnPostUnLoad on the scene it leaves
 * and OnPreLoad/OnPostLoad on the one it loads; a subclass fills in what its scene does.
 */
public class HTScene
{
	protected SceneBackUIState mBackState;
	protected string mSceneName;

	public void Init(string sceneName)
	{
		mSceneName = sceneName;
	}

	public string GetName()
	{
		return mSceneName;
	}

	public virtual void OnPreLoad()
	{
	}

	public virtual void OnPostLoad(HTScene lastScene)
	{
	}

	public virtual void OnPreUnLoad(HTScene nextScene)
	{
	}

	public virtual void OnPostUnLoad()
	{
	}

	public virtual bool IsBattleScene()
	{
		return false;
	}
}
