using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	[Fact]
	public void GameManagerLoadsTheSceneNamedOnTheCommandLine()
	{
		GameObject kept = new GameObject("boot");
		GameObject.DontDestroyOnLoad(kept);
		GameObject old = new GameObject("old scene content");
		GameManager.launchArgs = new[] { "MainScene", "NoSuchPanel" };
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frame();
		Assert.Equal("MainScene", HTSceneManager.GetInstance().GetCurScene().GetName());
		Assert.True(old == null);
		Assert.True(kept != null);
	}
}
