/*
 * Starts GameManager with a queued login reply and checks that, after two frames, the main scene
 * is current. Objects marked DontDestroyOnLoad survive while the old scene's are gone, and the
 * login data reaches the time, player, bag and activity managers.
 */
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	[Fact]
	public void GameManagerLogsInHandsOutThePlayersDataThenLoadsTheScene()
	{
		Reply((int)NetType.CG_REQ_LOGIN, "{\"serverTime\":1700000000,\"player\":{\"gpId\":\"p7\",\"vipLevel\":3},"
			+ "\"items\":[{\"type\":1002,\"num\":40}],\"activity\":{\"curFireNum\":2,\"netTimeZone\":8}}");
		GameObject kept = new GameObject("boot");
		GameObject.DontDestroyOnLoad(kept);
		GameObject old = new GameObject("old scene content");
		// NoSuchPanel names no panel, and the scene still loads.
		GameManager.launchArgs = new[] { "MainScene", "NoSuchPanel" };
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frame();
		// After the first frame no scene is current yet; it becomes current only on the second.
		Assert.Null(HTSceneManager.GetInstance().GetCurScene());
		FrameLoop.Frame();
		Assert.Equal("MainScene", HTSceneManager.GetInstance().GetCurScene().GetName());
		Assert.True(old == null);
		Assert.True(kept != null);
		Assert.Equal(1700000000, GameManager.GetInstance().GetCurrentTime());
		Assert.Equal("p7", PlayerInfo.GetInstance().GetGpId());
		Assert.Equal(3, PlayerInfo.GetInstance().GetVipLevel());
		Assert.Equal(40, KnapsackManager.GetInstance().GetDiamond());
		Assert.Equal(2, ActivityDataManager.instance.curFireNum);
	}
}
