/*
 * Plays battle events through the battle view and checks what the screen shows: hp labels and hit
 * notices, attached skills, combos, bullets, camera skills, animated steps, death and revival, the
 * scene's ground and cameras, camera dragging, and a whole battle run from launch. Field
 * instantiates the battle scene, creates the context from battle_view.json, records each
 * SKILL_CAST_UI_EVENT in hits_, and adds view agents to the player model. Hit builds single events
 * whose hp is 1000 plus the offset. Play steps frames until a skill player finishes and fails
 * after 500. The tests advance the FrameLoop by frames or seconds and read objects by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class BattleViewTests : EngineTest
{
	/// <summary>
	/// The test data folder, one level up from the streaming assets path.
	/// </summary>
	static readonly string Data = Path.Combine(Application.streamingAssetsPath, "..", "tests", "Game.Tests", "data");
	/// <summary>
	/// Filled by Field's listener in the order the notices are raised, as "target:hp" with "!" on a
	/// final hit.
	/// </summary>
	readonly List<string> hits_ = new List<string>();

	/// <summary>The battle scene's objects (as its scene loads them), the battle JSON's session, the hits
	/// that the skill players show ("target:hp", "!" when final), and these agents: "id:modelId".</summary>
	TBDPlayerModel Field(params string[] agents)
	{
		UnityEngine.Object.Instantiate(Resources.Load<GameObject>("BattlePlayerScene"));
		TBBattleContext.GetInstance().Create(JsonValue.Parse(File.ReadAllText(Path.Combine(Data, "battle_view.json"))));
		EventNotificationCenter.GetInstance().AddListener<TBSkillEvent, TBEventInfo>("SKILL_CAST_UI_EVENT",
			(e, info) => hits_.Add(info.target + ":" + info.hp + (info.isFinal ? "!" : "")));
		TBDPlayerModel model = TBDPlayerModel.GetInstance();
		foreach (string agent in agents)
		{
			// Ids below 100 are attackers at position id - 1, and the others are defenders at id -
			// 100. "101:20001" is a defender at position 1 with model 20001.
			int id = int.Parse(agent.Split(':')[0]);
			AgentInfo info = new AgentInfo(int.Parse(agent.Split(':')[1]), 1000, 1);
			model.AddMember(TBDViewAgent.Create(new AgentProxy(id, id < 100 ? id - 1 : id - 100, info, id < 100)));
		}
		return model;
	}

	static TBSkillEvent Hit(TBEventType type, int id, int castId, int target, int hpOffset)
	{
		TBSkillEvent hit = new TBSkillEvent(castId, type, id);
		hit.SetTarget(target);
		hit.SetHpOffset(hpOffset);
		// The hp after the hit assumes a start of 1000, so -300 gives 700.
		hit.SetHp(1000 + hpOffset);
		return hit;
	}

	/// <summary>Plays the event as the model's player does, to its end; the frames it took.</summary>
	static int Play(TBSkillEvent skillEvent, TBDSkillPlayer player = null)
	{
		// Without a given player, the caster's view agent starts one through DoAttack.
		player = player ?? TBDPlayerModel.GetInstance().GetViewAgent(skillEvent.GetCastId()).DoAttack(skillEvent, null);
		int frames = 0;
		for (; !player.IsFinish(); frames++)
		{
			// Capping the wait at 500 frames makes a skill that never finishes fail the test
			// instead of hanging it.
			Assert.True(frames < 500, "skill never ends");
			FrameLoop.Frame();
		}
		return frames;
	}

	static string Label(TBDPlayerModel model, int id)
	{
		return model.GetViewAgent(id).hpLabel.text;
	}

	[Fact]
	public void ANormalAttackRunsHitsShowsTheHpAndPlaysTheExtraOfItsFinalHit()
	{
		TBDPlayerModel model = Field("1:10001", "101:20001");
		TBSkillEvent attack = Hit(TBEventType.attack, 10001000, 1, 101, -300);
		// A -50 rebound on the attacker rides on the attack as an extra.
		attack.AddExtra(SkillKey.REBOUNDHURT_KEY, Hit(TBEventType.effect, 701, 101, 1, -50));
		Play(attack);
		FrameLoop.Run(1);

		Assert.Equal(new[] { "101:-300!", "1:-50!" }, hits_);
		// Labels read " hp/max": the attacker has 1000 - 50 = 950 and the defender 1000 - 300 =
		// 700.
		Assert.Equal(new[] { " 950/1000", " 700/1000" }, new[] { Label(model, 1), Label(model, 101) });
		Assert.NotNull(model.GetViewAgent(101).GetMountEffectObj("body").transform.Find("HitEffect(Clone)"));
		// After the attack the attacker is back at its place and faces +z.
		Assert.Equal(Vector3.zero, model.GetViewAgent(1).moveObj.transform.localPosition);
		Assert.Equal(new Vector3(0, 0, 1), model.GetViewAgent(1).GetForward(true));

		// A cast whose target is not on the field aims at the caster's own point.
		TBDSkillPlayer away = model.GetViewAgent(1).DoAttack(Hit(TBEventType.attack, 10001000, 1, 102, -300), null);
		Assert.Equal(model.GetViewAgent(1).GetAttackPoint(), away.GetTargetPoint());
	}

	[Fact]
	public void ACastEndsOnlyWhenTheSkillsAttachedToItHavePlayed()
	{
		TBDPlayerModel model = Field("4:10002", "101:20001");
		TBSkillEvent attack = Hit(TBEventType.attack, 10002000, 4, 101, -100);
		attack.SetAttachEvent(Hit(TBEventType.attack, 10002000, 4, 101, -100));
		// All three hits are shown in order, so both attach calls are played.
		attack.SetAttachEvent(Hit(TBEventType.skill, 100021, 4, 101, -200));
		bool? playing = null;
		IEnumerator Cast()
		{
			// Yielding on DoReceiveImpl sets playing only after the whole cast is done. By then
			// the skill's camera object is gone.
			yield return model.StartCoroutine(new TBDBasePlayer(model).DoReceiveImpl(attack));
			playing = FindActive("TBDSkill100021_camera(Clone)") != null;
		}
		model.StartCoroutine(Cast());
		// Bounded at 500 frames like Play.
		for (int i = 0; playing == null; i++)
		{
			Assert.True(i < 500, "cast never ends");
			FrameLoop.Frame();
		}
		Assert.False(playing);
		Assert.Equal(new[] { "101:-100!", "101:-100!", "101:-200!" }, hits_);
	}

	[Fact]
	public void AnAttachedHitLandingFirstLeavesTheTargetAtTheHpAfterTheNewestEvent()
	{
		TBDPlayerModel model = Field("4:10002", "101:20001");
		TBSkillEvent skill = Hit(TBEventType.skill, 100021, 4, 101, -200);
		skill.SetAttachEvent(Hit(TBEventType.attack, 10002000, 4, 101, -100));
		// The attached hit carries hp 700, while the skill's own hit carries 1000 - 200 = 800. The
		// label ends at 700.
		skill.GetAttachEvent().SetHp(700);
		Play(skill);

		Assert.Equal(new[] { "101:-100!", "101:-200!" }, hits_);
		Assert.Equal(" 700/1000", Label(model, 101));
	}

	[Fact]
	public void AComboSkillShowsEachHitAsTheModelStrikesAndEndsWithItsCallbacks()
	{
		TBDPlayerModel model = Field("1:70027", "101:20001", "102:20002");
		TBSkillEvent combo = Hit(TBEventType.skill, 700271, 1, 101, -300);
		for (int i = 0; i < 3; i++)
		{
			combo.AddExtra(i.ToString(), Hit(TBEventType.skill, 700271, 1, 101, -100));
			// Three extras keyed "0" to "2", each dealing -100, with hp 900, 800 and 700.
			combo.GetExtra(i.ToString()).SetHp(900 - 100 * i);
		}
		combo.SetComboCount(3);
		List<TBSkillEvent> done = new List<TBSkillEvent>();
		TBDSkillPlayer player = model.GetViewAgent(1).DoAttack(combo, null);
		player.AddCompleteCallBack(done.Add);
		Play(combo, player);
		// One notice per combo hit, then the combo's own final notice with 0.
		Assert.Equal(new[] { "101:-100!", "101:-100!", "101:-100!", "101:0!" }, hits_);
		// The complete callback runs once, with the combo event.
		Assert.Equal(new[] { combo }, done);
		Assert.Equal(" 700/1000", Label(model, 101));

		// A combo on several targets counts no hits: its finish shows each target's.
		hits_.Clear();
		// Carries no hit of its own, only the two target data.
		TBSkillEvent area = new TBSkillEvent(1, TBEventType.skill, 700271);
		area.AddTargetData(Hit(TBEventType.skill, 700271, 1, 101, -200));
		area.AddTargetData(Hit(TBEventType.skill, 700271, 1, 102, -150));
		Play(area);
		Assert.Equal(new[] { "101:-200!", "102:-150!" }, hits_);
	}

	[Fact]
	public void BulletsFlyToEachTargetAndBurstThere()
	{
		TBDPlayerModel model = Field("4:10002", "101:20001", "103:20001");
		TBSkillEvent shot = new TBSkillEvent(4, TBEventType.attack, 100021);
		shot.AddTargetData(Hit(TBEventType.attack, 100021, 4, 101, -120));
		shot.AddTargetData(Hit(TBEventType.attack, 100021, 4, 103, -80));
		TBDSkillPlayer player = model.GetViewAgent(4).DoAttack(shot, null);
		// At 0.4 s both bullets are in flight.
		FrameLoop.Run(0.4f);
		Assert.Equal(2, new List<GameObject>(FrameLoop.Roots).FindAll(go => go.name == "Bullet(Clone)").Count);
		Play(shot, player);

		Assert.DoesNotContain(FrameLoop.Roots, go => go.name == "Bullet(Clone)");
		List<Vector3> bursts = new List<GameObject>(FrameLoop.Roots).FindAll(go => go.name == "HitEffect(Clone)").ConvertAll(go => go.transform.position);
		// Each burst sits at its target's shot point, in target order.
		Assert.Equal(new[] { model.GetViewAgent(101).GetModel().GetShotPoint(), model.GetViewAgent(103).GetModel().GetShotPoint() }, bursts);
		Assert.Equal(new[] { "101:-120!", "103:-80!" }, hits_);
		Assert.Equal(new Vector3(0, 0, 1), model.GetViewAgent(4).GetForward(true));

		// From a shot point turned about y, the bullet aims at the target's offset mirrored in z.
		GameObject bullet = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Bullet"));
		bullet.GetComponent<TBDBattleBullet>().targetOffset = new Vector3(0, 1, 2);
		GameObject shotPoint = NewObject("shotPoint");
		// Turned 180° about y, the offset (0, 1, 2) lands as (0, 1, -2).
		shotPoint.transform.localEulerAngles = new Vector3(0, 180, 0);
		TBDBattleBullet.Create(shotPoint, Vector3.zero, 0.2f, model.GetViewAgent(101), bullet);
		FrameLoop.Run(0.5f);
		Assert.Contains(FrameLoop.Roots, go => go.name == "HitEffect(Clone)"
			&& go.transform.position == model.GetViewAgent(101).GetModel().GetShotPoint() + new Vector3(0, 1, -2));
	}

	[Fact]
	public void ACameraSkillShowsThroughItsOwnCameraAndPutsTheBattleCamerasBack()
	{
		TBDPlayerModel model = Field("4:10002", "101:20001");
		CameraManager cameras = CameraManager.GetInstance();
		float speed = Time.timeScale;
		Vector3 cameraPlace = cameras.camera3D.transform.localPosition;
		string during = null;
		// Snapshot taken when the skill's item player starts: the current camera, whether the main
		// camera is enabled, its mask, the mask camera, the UI mask, the caster's layer and the
		// time scale.
		EventNotificationCenter.GetInstance().AddListener("battle_skill_item_player_start", () => during = string.Join(" ",
			cameras.GetCurCamera3D().name, cameras.camera3D.enabled, cameras.camera3D.cullingMask, cameras.maskCamera.gameObject.activeSelf,
			cameras.battleUICamera.cullingMask, model.GetViewAgent(4).gameObject.layer, Time.timeScale));
		TBSkillEvent skill = new TBSkillEvent(4, TBEventType.skill, 100021);
		skill.AddTargetData(Hit(TBEventType.skill, 100021, 4, 101, -400));
		// Target 102 is not on the field, yet it still gets its notice.
		skill.AddTargetData(Hit(TBEventType.skill, 100021, 4, 102, 0));
		Play(skill);
		FrameLoop.Run(0.5f);

		// During the skill: a camera named cam, the main camera off with mask 512, the mask camera
		// on, UI mask 2048, the caster on layer 9 and time at half speed.
		Assert.Equal("cam False 512 True 2048 9 " + speed / 2, during);
		// After the skill: the main camera is current and enabled with mask -1 (every layer), the
		// mask camera is off, the UI mask is 1024, the caster is on layer 8, time and animator
		// speed are restored, and the camera is back at its place.
		Assert.Equal(new object[] { cameras.camera3D, true, -1, false, 1024, 8, speed, speed, cameraPlace },
			new object[] { cameras.GetCurCamera3D(), cameras.camera3D.enabled, cameras.camera3D.cullingMask, cameras.maskCamera.gameObject.activeSelf,
				cameras.battleUICamera.cullingMask, model.GetViewAgent(4).gameObject.layer, Time.timeScale, model.GetViewAgent(4).GetAnimAgent().GetAnimator().speed,
				cameras.camera3D.transform.localPosition });
		Assert.NotNull(FindActive("BrokenScreen"));
		Assert.Null(FindActive("MainCameraMove(Clone)"));
		Assert.Equal(new[] { "101:-400!", "102:0!" }, hits_);
	}

	[Fact]
	public void AnAnimatedStepWaitsForItsClipEachTimeItPlays()
	{
		TBDPlayerModel model = Field("1:10001", "101:20001");
		TBDSkillPlayer player = NewObject("skill").AddComponent<TBDSkillPlayer>();
		player.Init(model.GetViewAgent(1), Hit(TBEventType.attack, 10001000, 1, 101, -300));
		GameObject show = NewObject("show");
		// The clip is 0.6 s long, so a run is unfinished at 0.2 s and finished by 1.2 s. Running
		// twice shows a second Execute waits again.
		show.AddComponent<Animation>().clip = new AnimationClip { length = 0.6f };
		TBDAnimCombineItemPlayer step = show.AddComponent<TBDAnimCombineItemPlayer>();
		for (int run = 0; run < 2; run++)
		{
			step.StartCoroutine(step.Execute(player));
			FrameLoop.Run(0.2f);
			Assert.False(step.IsFinish());
			FrameLoop.Run(1);
			Assert.True(step.IsFinish());
		}
	}

	[Fact]
	public void ADefenderKilledDropsABoxAndIsBusyTillItHasDropped()
	{
		TBDPlayerModel model = Field("1:10001", "101:20001");
		// -1000 takes the defender to hp 0.
		TBSkillEvent kill = Hit(TBEventType.attack, 10001000, 1, 101, -1000);
		Play(kill);
		TBDViewAgent dead = model.GetViewAgent(101);
		// The model is hidden but still busy while the box drops. 1.5 s later it is idle and the
		// box is gone.
		Assert.False(dead.GetPlayerObj().activeSelf);
		Assert.True(dead.IsPlaying());
		Assert.NotNull(FindActive("box"));
		FrameLoop.Run(1.5f);
		Assert.False(dead.IsPlaying());
		Assert.Null(FindActive("box"));

		// Back to life: the delayed effect waits for the model's revive, which the revive hit shows.
		TBSkillEvent revive = Hit(TBEventType.skill, 20011, 101, 101, 500);
		revive.SetRevive(true);
		// The revive prefab is loaded from the test data by a path relative to Resources.
		TBDSkillPlayer player = NGUITools.AddChild(dead.gameObject, Resources.Load<GameObject>("../../tests/Game.Tests/data/TBDSkillRevive")).GetComponent<TBDSkillPlayer>();
		player.Init(dead, revive);
		player.StartCoroutine(player.Play());
		// The revive finishes in under 50 frames.
		Assert.True(Play(revive, player) < 50);
		Assert.True(dead.GetPlayerObj().activeSelf);
		// 1000 + 500 shows as 1500 over a max of 1000.
		Assert.Equal(" 1500/1000", Label(model, 101));
		Assert.NotNull(dead.GetMountEffectObj("body").transform.Find("HitEffect(Clone)"));
	}

	[Fact]
	public void BattlePreLoadBuildsTheGroundAndTheCamerasAndDropsThemWithTheScene()
	{
		JsonValue battle = JsonValue.Parse(File.ReadAllText(Path.Combine(Data, "battle_view.json")));
		List<string> ends = new List<string>();
		EventNotificationCenter.GetInstance().AddListener<HTScene>("end_scene", scene => ends.Add(scene.GetName()));
		HTSceneManager.GetInstance().LoadScene(new BattlePlayerScene(battle, "BattlePlayerScene"));
		// Loading raises one end_scene, carrying the name BattlePlayerScene.
		Assert.Equal(new[] { "BattlePlayerScene" }, ends);
		GameObject ground = FindActive("BattleGround01");
		Assert.Equal("BattleGround", ground.transform.parent.name);
		Transform cameras = FindActive("Cameras").transform;
		Assert.Equal(new[] { "MainCamera", "CameraNode" }, new[] { cameras.GetChild(0).name, cameras.GetChild(1).name });
		Assert.Same(cameras.GetChild(0).GetComponent<Camera>(), CameraManager.GetInstance().camera3D);
		Assert.NotNull(cameras.GetChild(0).GetComponent<BattleCameraController>());
		Assert.Equal("BattleUICamera", CameraManager.GetInstance().battleUICamera.name);

		// Ending another battle scene detaches and hides the ground.
		EventNotificationCenter.GetInstance().Broadcast<HTScene>("end_scene", new BattlePlayerScene(null, "ArenaScene"));
		Assert.Null(ground.transform.parent);
		Assert.False(ground.activeSelf);
		MainScene main = new MainScene();
		main.Init();
		// Once the main scene ends, no special object is kept for BattleGround01.
		EventNotificationCenter.GetInstance().Broadcast<HTScene>("end_scene", main);
		Assert.Null(AssetBundleLoad.Instance.GetSpecialObj("BattleGround01"));

		HTSceneManager.GetInstance().LoadScene(new BattlePlayerScene(battle, "BattlePlayerScene"));
		// After recovery_ui_in_battle and two frames, the ground is gone.
		EventNotificationCenter.GetInstance().Broadcast("recovery_ui_in_battle");
		FrameLoop.Frames(2);
		Assert.Null(FindActive("BattleGround01"));
	}

	[Fact]
	public void DraggingTheScreenMovesTheBattleCameraAlongItsTrack()
	{
		Field();
		GameObject node = FindActive("CameraNode");
		// A 200-pixel drag moves the track to 0.4, and a -5000 drag stops at 0.
		UICamera.onDrag(node, new Vector2(200, 0));
		FrameLoop.Frame();
		Assert.Equal(0.4f, node.GetComponent<Animation>()["track"].time, 3);
		UICamera.onDrag(node, new Vector2(-5000, 0));
		FrameLoop.Frame();
		Assert.Equal(0f, node.GetComponent<Animation>()["track"].time);
	}

	[Fact]
	public void TheBattleSceneFromTheStartPlaysTheWholeChainAndPrintsTheResult()
	{
		Reply((int)NetType.CG_REQ_LOGIN, "{\"sc\":0}");
		// Launch args start the game straight into the battle scene with the view data file.
		GameManager.launchArgs = new[] { "BattlePlayerScene", Path.Combine(Data, "battle_view.json") };
		new GameObject("GameManager").AddComponent<GameManager>();
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		// Console output is captured here and restored in finally even if a frame throws.
		Console.SetOut(output);
		try
		{
			// Runs at most 20000 frames, until the logs line is printed.
			for (int i = 0; i < 20000 && !output.ToString().Contains("battle logs:"); i++)
				FrameLoop.Frame();
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("battle end: win, dead 0", output.ToString());
		Assert.Contains("battle logs: [[{\"castId\":1", output.ToString());
		// The captain, who comes in the second battle, loads his skill before he casts.
		Assert.InRange(output.ToString().IndexOf("preload: skill objectTBDSkill20003000"), 0, output.ToString().IndexOf(": captain</color>"));
		// The second defenders came in place of the first, and fell.
		TBDPlayerModel model = TBDPlayerModel.GetInstance();
		// No view agent remains at id 100.
		Assert.Null(model.GetViewAgent(100));
		Assert.Equal("captain 0/1100", Label(model, 101));
		Assert.Equal("Model90015", model.GetViewAgent(5).GetPlayerObj().name);
		MainScene main = new MainScene();
		main.Init();
		HTSceneManager.GetInstance().LoadScene(main);
		// Loading the main scene sets the time scale back to 1.
		Assert.Equal(1f, Time.timeScale);
	}
}
