/*
 * Scene that starts a battle. It keeps the battle parameters and the scene it came from, gives the
 * parameters to TBDPlayerModel once loading has ended, and sets the time scale back to normal
 * after it unloads.
 */
using UnityEngine;

public class BattlePlayerScene : HTScene
{
    protected HTScene mFromScene;
	protected JsonValue mParams;
    /// <summary>
    /// The constructor only forwards to Init, and Init can be called again later to set new
    /// parameters.
    /// </summary>
    public BattlePlayerScene(JsonValue inParams, string inSceneName)
	{
		Init(inParams, inSceneName);
	}

    public void Init(JsonValue inParams, string inSceneName)
	{
		base.Init(inSceneName);
		mParams = inParams;
        mBackState = SceneBackUIState.removeContent;
	}

    public JsonValue GetBattleParams()
	{
		return mParams;
	}

	public HTScene GetLastScene()
	{
		return mFromScene;
	}

	public void SetLastScene(HTScene fromScene)
	{
		mFromScene = fromScene;
	}

	public override void OnPreLoad()
	{

	}
	public override void OnPostLoad(HTScene lastScene)
	{	
		TBDPlayerModel.GetInstance().StartBattle(mParams);
	}
    
	public override void OnPreUnLoad(HTScene nextScene)
	{	
		
	}
	public override void OnPostUnLoad()
	{
		// Any time scale left over from the battle is reset to 1 after unloading.
		Time.timeScale = 1.0f;
	}
    
	public override bool IsBattleScene()
	{
		return true;
	}

}
