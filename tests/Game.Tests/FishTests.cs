/*
 * Covers the fish mini-game from config parsing through a play session to the commit with the
 * server: scene and fish configs, FishInfo save and load, resuming from the on-disk log, bullets
 * and nets, group swimming, group model choice and FishCommitHelper's outcomes. Each test also
 * gets an empty data folder through GAME_DATA, so a session log written by one test never reaches
 * another. StartScene builds the scene prefab and calls Init, which logs under an empty player id;
 * the test that starts through GameManager gets the login's gpId in its log path instead. Requests
 * are read back from GameServer.requests as the command number, a space and the JSON sent.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FishTests : EngineTest
{
	/// <summary>
	/// Named per process and deleted before each test, so logs from an earlier run cannot make a
	/// scene resume.
	/// </summary>
	static readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests-data-" + Environment.ProcessId);

	public FishTests()
	{
		if (Directory.Exists(Data))
			Directory.Delete(Data, true);
		Environment.SetEnvironmentVariable("GAME_DATA", Data);
	}

	static FishManager StartScene(int sceneId)
	{
		// Init must follow creation; the scene id picks the config whose limits the session gets.
		FishManager manager = AssetBundleLoad.Instance.CreateGameObject("FishScene").GetComponent<FishManager>();
		manager.Init(sceneId);
		return manager;
	}

	[Fact]
	public void SceneConfigLookupParsesTheSceneAndItsCannonAndSpeciesParse()
	{
		FishSceneConfig scene = FishConfigManager.GetInstance().GetSceneConfig(2);
		// Scene 2's values come from config data, and an id with no config, such as 7, gives null.
		Assert.Equal((2, 100, 240, 5), (scene.id_, scene.bulletMaxCount_, scene.maxFishTime_, scene.treasureCount_));
		FishCannonConfig cannon = scene.cannonConfig_;
		Assert.InRange(cannon.caughtRate_, 0.8f, 0.9f);
		Assert.Equal((2, 2, 0.3f, 8f), (cannon.netScale_, cannon.sceneId_, cannon.cannonCD_, cannon.bulletSpeed_));
		Assert.Null(FishConfigManager.GetInstance().GetSceneConfig(7));
		FishConfig fish = new FishConfig();
		// The JSON key dropRate fills treasureRate_, so key and field names differ.
		fish.Init(JsonValue.Parse("{\"id\":2,\"name\":\"shark\",\"score\":10,\"caughtRate\":0.4,\"genRate\":0.3,\"dropRate\":0.1}"));
		Assert.Equal((2, "shark", 10, 0.4f, 0.3f, 0.1f), (fish.id_, fish.name_, fish.score_, fish.caughtRate_, fish.genRate_, fish.treasureRate_));
	}

	[Fact]
	public void ASeededSessionHasTheScenesLimitsAndLoadMendsAFakeCannonRateAndAnEndedTime()
	{
		FishInfo info = new FishInfo();
		// SetupSave seeds session k1 in scene 1, which starts with 5 bullets, 30 seconds, 2
		// treasures and a cannon rate of 1.
		info.Load(FishInfo.SetupSave("k1", 1));
		Assert.Equal(("k1", 1, 5, 30, 2, 1f), (info.GetKey(), info.GetSceneId(), info.GetRemainBullet(), info.GetRemainTime(),
			info.GetTreasureCount(), info.GetCannonRate()));
		info.DecBullets();
		// 12.9 seconds played is saved as 12 used seconds, dropping the fraction, and two catches
		// of fish 2 save as the map {"2":2}.
		info.CutDownTime(12.9f);
		info.AddScore(7);
		info.IncFishCount(2);
		info.IncFishCount(2);
		JsonValue saved = info.Save();
		Assert.Equal((1, 4, 12L), (saved.Get("usedBullet").GetInt(), saved.Get("remainBullet").GetInt(), info.GetUsedTime()));
		Assert.Equal("{\"2\":2}", saved.Get("fishs").ToString());
		// After a cannonRate of 3.5 and a maxFishTime of 0.6 are added, loading gives a rate of 1
		// and 240 remaining seconds, while score, fish counts, bullets and treasures come back as
		// saved.
		saved.Add("cannonRate", 3.5f);
		saved.Add("maxFishTime", 0.6f);
		FishInfo loaded = new FishInfo();
		loaded.Load(saved);
		Assert.Equal((1f, 240, 7, 2, 4, 2), (loaded.GetCannonRate(), loaded.GetRemainTime(), loaded.GetScore(), loaded.GetFishCount(2),
			loaded.GetRemainBullet(), loaded.GetTreasureCount()));
	}

	[Fact]
	public void TheSceneResumesTheLoggedSessionOnlyWhileTheLogIsAsTheGameWroteIt()
	{
		// One tap spends a bullet; the next StartScene resumes that logged session, with 4 left
		// and the same key.
		string key = StartScene(1).GetFishInfo().GetKey();
		Click("fish_touch_zone");
		Assert.Equal(4, StartScene(1).GetFishInfo().GetRemainBullet());
		Assert.Equal(key, FishManager.GetInstance().GetFishInfo().GetKey());
		// Appending even one space to the log makes the next scene start a new session, with a new
		// key and all 5 bullets.
		File.AppendAllText(GlobalConfig.GetFishLogPath("", 1), " ");
		Assert.NotEqual(key, StartScene(1).GetFishInfo().GetKey());
		Assert.Equal(5, FishManager.GetInstance().GetFishInfo().GetRemainBullet());
	}

	[Fact]
	public void ATapFiresABulletFromTheCannonAndItsNetCatchesTheFishItHits()
	{
		// The reply's gpId p1 names the log file read at the end.
		Reply(10001, "{\"player\":{\"gpId\":\"p1\"}}");
		GameManager.launchArgs = new[] { "FishScene", "1" };
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frames(2);
		FishInfo info = FishManager.GetInstance().GetFishInfo();
		GameObject group = AssetBundleLoad.Instance.CreateGameObject("FishGroupClownOne");
		group.transform.position = new Vector3(0, 0, 2);
		Click("fish_touch_zone");
		// Two taps one frame apart spend only one bullet and leave a single bullet object in the
		// tool holder.
		Click("fish_touch_zone");
		Assert.Equal(4, info.GetRemainBullet());
		Assert.Equal(1, FishManager.GetInstance().GetToolHolder().childCount);
		FrameLoop.Run(1f);
		// After one second the caught group is destroyed and the bullet is gone. Fish 1 is counted
		// once for a score of 2, and the log file already holds that score.
		Assert.True(group == null);
		Assert.Null(FindActive("FishBullet(Clone)"));
		Assert.Equal((2, 1), (info.GetScore(), info.GetFishCount(1)));
		Assert.Equal(2, JsonValue.Parse(File.ReadAllText(GlobalConfig.GetFishLogPath("p1", 1))).Get("score").GetInt());
	}

	[Fact]
	public void ATapTurnsTheCannonTowardsTheTouchedPointOfTheSeaAndTheBulletFliesThere()
	{
		FishManager manager = StartScene(1);
		// Input.Touch sets the screen point the next tap aims at; from 1280, 90 the bullet is near
		// x 5 to 5.5 and at z -6 after half a second.
		Input.Touch(1280, 90);
		Click("fish_touch_zone");
		Transform bullet = manager.GetToolHolder().GetChild(0);
		FrameLoop.Run(0.5f);
		Assert.InRange(bullet.position.x, 5f, 5.5f);
		Assert.Equal(-6f, bullet.position.z, 3);
	}

	[Fact]
	public void ABulletThatLeavesTheSeaIsGoneSoTheLastOneGoingCommitsWithTimeLeft()
	{
		StartScene(1);
		// Aiming at 0, 90 hits no fish; five taps half a second apart use all five bullets.
		Input.Touch(0, 90);
		for (int i = 0; i < 5; i++)
		{
			Click("fish_touch_zone");
			FrameLoop.Run(0.5f);
		}
		// Nothing is committed while the last bullet still flies. One more second takes it out of
		// the sea, and only then is a single 29111 request sent, though time remains.
		Assert.Empty(GameServer.requests);
		FrameLoop.Run(1f);
		Assert.StartsWith("29111 ", Assert.Single(GameServer.requests));
	}

	[Fact]
	public void ACaughtFishDropsATreasureWithItsDropRateWhileTheSessionHasAny()
	{
		FishManager manager = StartScene(1);
		// With a drop rate of 1, three catches of fish 1 leave the session's treasure count at 0,
		// not below.
		manager.GetFishConfig(1).treasureRate_ = 1;
		AssetBundleLoad.Instance.CreateGameObject("FishGroupClown").transform.position = new Vector3(0, 0, 2);
		Click("fish_touch_zone");
		FrameLoop.Run(1f);
		Assert.Equal((3, 0), (manager.GetFishInfo().GetFishCount(1), manager.GetFishInfo().Save().Get("treasureCount").GetInt()));
	}

	[Fact]
	public void AGroupSwimsItsPathOnTheWaterPlaneAndGoesAtTheEnd()
	{
		GameObject go = AssetBundleLoad.Instance.CreateGameObject("FishGroupClown");
		FishGroup group = go.GetComponent<FishGroup>();
		// The path starts at -10, 0, 2, yet the group sits at y -1 while its child collider's
		// centre is at y 1. The child is at x -1.5 after 2.5 seconds, and the object is gone after
		// 5.1.
		group.StartSwim(new FishPathParam { points = new[] { new Vector3(-10, 0, 2), new Vector3(10, 0, 2) } }, group.GetZSize(), 0.5f);
		Transform left = go.transform.GetChild(0);
		Assert.Equal(new Vector3(-10, -1, 2), go.transform.position);
		Assert.Equal(1f, left.GetComponent<BoxCollider>().center.y);
		FrameLoop.Run(2.5f);
		Assert.Equal(-1.5f, left.position.x, 2);
		FrameLoop.Run(2.6f);
		Assert.True(go == null);
	}

	[Fact]
	public void GroupModelsArePickedByWeightAndAnUnknownFishGetsTheFirst()
	{
		FishGroupManager groups = NewObject("groups").AddComponent<FishGroupManager>();
		// Id 2 has weights 0 and 2, so only the shark is picked. Id 3 has only weight 0 and id 9
		// has no entry, and both get the first entry's model. Each group is named after the last
		// part of modelPath.
		groups.groupsModels = new[] {
			new FishGroupItemPair { id = 1, proRate = 1, modelPath = "Fish/FishGroupClown" },
			new FishGroupItemPair { id = 2, proRate = 0, modelPath = "Fish/FishGroupClownOne" },
			new FishGroupItemPair { id = 2, proRate = 2, modelPath = "Fish/FishGroupShark" },
			new FishGroupItemPair { id = 3, proRate = 0, modelPath = "Fish/FishGroupShark" } };
		// This frame lets the manager start before GetGroup is called.
		FrameLoop.Frame();
		for (int i = 0; i < 5; i++)
			Assert.Equal("FishGroupShark", groups.GetGroup(2).name);
		Assert.Equal("FishGroupClown", groups.GetGroup(9).name);
		Assert.Equal("FishGroupClown", groups.GetGroup(3).name);
	}

	[Fact]
	public void ACommitSendsTheSessionAndHandsOnTheScoreOrOverALimitEmptiesTheLogAndGoesBack()
	{
		StartScene(1);
		FishInfo info = new FishInfo();
		info.Load(FishInfo.SetupSave("k1", 1));
		info.DecBullets();
		info.AddScore(6);
		info.IncFishCount(1);
		info.CutDownTime(3.5f);
		string log = GlobalConfig.GetFishLogPath("u1", 1);
		// The log holds the session id, so the commit can be seen emptying it.
		File.WriteAllText(log, "{\"id\":\"k1\"}");
		Reply(29111, "{\"sc\":0,\"score\":12}");
		FishCommitHelper helper = new FishCommitHelper(info, "u1");
		JsonValue result = null;
		helper.SetFinishCallback(json => result = json);
		// Send records the request at once, with the scene id under scenId, and the reply is
		// handled on the next frame.
		helper.Send();
		JsonValue sent = JsonValue.Parse(GameServer.requests[0].Substring("29111 ".Length));
		Assert.Equal((1, "k1", 1, 4, 6, 2), (sent.Get("scenId").GetInt(), sent.Get("id").GetString(), sent.Get("usedBullet").GetInt(),
			sent.Get("remainBullet").GetInt(), sent.Get("score").GetInt(), sent.Get("treasureCount").GetInt()));
		FrameLoop.Frame();
		// The callback gets the server's score of 12 and the scene id, and the log is reset to {}.
		Assert.Equal((12, 1), (result.Get("score").GetInt(), result.Get("sceneId").GetInt()));
		Assert.Equal("{}", File.ReadAllText(log));

		File.WriteAllText(log, "{\"id\":\"k1\"}");
		// Another 40 seconds takes the 3.5 used past the scene's 30. Send then makes no request,
		// still empties the log, and shows a tip whose OK goes back to MainScene.
		info.CutDownTime(40f);
		helper.Send();
		Assert.Single(GameServer.requests);
		Assert.Equal("{}", File.ReadAllText(log));
		Click("fish_tip_ok_btn");
		Assert.Equal("MainScene", HTSceneManager.GetInstance().GetCurScene().GetName());
	}

	[Fact]
	public void CommitFailuresShowTheirTipsAndOnlyTheRefusedSessionsEmptyTheLog()
	{
		StartScene(1);
		FishInfo info = new FishInfo();
		info.Load(FishInfo.SetupSave("k1", 1));
		string log = GlobalConfig.GetFishLogPath("u1", 1);
		File.WriteAllText(log, "{\"id\":\"k1\"}");
		FishCommitHelper helper = new FishCommitHelper(info, "u1");
		// Code -4 shows the generic error tip and keeps the log; 8629 shows the commit-failed tip
		// and empties the log.
		Reply(29111, "{\"sc\":-4}");
		helper.Send();
		FrameLoop.Frame();
		Assert.Equal("error_state", Text("fish_tip_label"));
		Assert.Equal("{\"id\":\"k1\"}", File.ReadAllText(log));
		Click("fish_tip_ok_btn");
		Reply(29111, "{\"sc\":8629}");
		helper.Send();
		FrameLoop.Frame();
		Assert.Equal("fish_commit_faill_tip", Text("fish_tip_label"));
		Assert.Equal("{}", File.ReadAllText(log));
	}
}
