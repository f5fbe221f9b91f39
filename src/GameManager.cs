/*
 * The game's root behaviour, on the boot object that lives through every scene. At start it logs
 * in: the server's reply sets the clock and hands each manager its part of the player's data
 * (README, "Data"); then it loads the scene named on the command line: "MainScene [panel…]".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Protocol;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	static GameManager instance_;

	/// <summary>The scene to load and its arguments; the command line unless set before the start.</summary>
	public static string[] launchArgs = Environment.GetCommandLineArgs().Skip(1).ToArray();

	long serverTime_;
	float serverTimeAt_;

	public static GameManager GetInstance()
	{
		return instance_;
	}

	void Awake()
	{
		instance_ = this;
		DontDestroyOnLoad(gameObject);
		GameObject dispatch = new GameObject("DispatchEidolonManager");
		dispatch.transform.SetParent(transform);
		BaseBehavior.GetControllerObj<Base.DispatchEidolonManager>(dispatch);
		SetServerTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
	}

	void Start()
	{
		SocketManager.GetInstance().Send(new SocketNetCommand(this, (short)NetType.CG_REQ_LOGIN, OnLogin, OnLoginFail));
	}

	void OnLogin(JsonValue json)
	{
		SetServerTime(json.Get(LoginReply.SERVER_TIME).GetLong());
		PlayerInfo.GetInstance().Init(json.Get(LoginReply.PLAYER));
		KnapsackManager.GetInstance().Init(json.Get(LoginReply.ITEMS));
		ActivityDataManager.instance.Init(json.Get(LoginReply.ACTIVITY));
		HeroManager.GetInstance().Init(json.Get(LoginReply.HERO));
		EidolonManager.GetInstance().Init(json.Get(LoginReply.EIDOLONS));
		EidolonTipManager.GetInstance().Init(json.Get(LoginReply.EIDOLON_TIPS));
		EmbattleManager.GetInstance().Init(json.Get(LoginReply.EMBATTLE));
		ArenaManager.GetInstance().Init(json.Get(LoginReply.ARENA));
		StartCoroutine(new Base.WarehouseManager(gameObject.AddComponentIfNull<LSharpBehavior>()).Init());
		MarriageManager.GetInstance().Init(json.Get(LoginReply.MARRIAGE));
		VipManager.GetInstance().Init(json.Get(LoginReply.VIP));
		GuildManager.GetInstance().Init(json.Get(LoginReply.GUILD));
		SummonManager.GetInstance().Init(json.Get(LoginReply.SUMMONS));
		UnitManager.GetInstance().Init(json.Get(LoginReply.UNITS));
		FriendChatDataManager.GetInstance().Init(json.Get(LoginReply.FRIENDS));
		LoadLaunchScene();
	}

	void OnLoginFail(JsonValue json)
	{
		BJDebug.LogError("GameManager: login failed, sc " + NetUtility.GetStatusCode(json));
	}

	/// <summary>The server's clock in seconds.</summary>
	public long GetCurrentTime()
	{
		return serverTime_ + (long)(Time.realtimeSinceStartup - serverTimeAt_);
	}

	public void SetServerTime(long seconds)
	{
		serverTime_ = seconds;
		serverTimeAt_ = Time.realtimeSinceStartup;
	}

	void LoadLaunchScene()
	{
		if (launchArgs.Length == 0)
			return;
		List<string> args = launchArgs.Skip(1).ToList();
		switch (launchArgs[0])
		{
			case MainScene.SCENE_NAME:
				MainScene mainScene = new MainScene();
				mainScene.Init();
				mainScene.SetOpenPanelAfterLoadScene(args);
				HTSceneManager.GetInstance().LoadScene(mainScene);
				break;
			case FishScene.SCENE_NAME:
				FishScene fishScene = new FishScene();
				fishScene.Init(int.Parse(args[0]));
				HTSceneManager.GetInstance().LoadScene(fishScene);
				break;
			case "BattlePlayerScene":
				HTSceneManager.GetInstance().LoadScene(new BattlePlayerScene(JsonValue.Parse(File.ReadAllText(args[0])), launchArgs[0]));
				break;
			default:
				Debug.Log("GameManager: no scene named " + launchArgs[0]);
				break;
		}
	}
}
