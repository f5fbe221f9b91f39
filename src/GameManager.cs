/*
 * The game's root behaviour, on the boot object that lives through every scene. It keeps the
 * server's clock and loads the scene named on the command line: "MainScene [panel…]".
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
		SetServerTime(DateTimeOffset.UtcNow.ToUnixTimeSeconds());
	}

	void Start()
	{
		LoadLaunchScene();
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
			default:
				Debug.Log("GameManager: no scene named " + launchArgs[0]);
				break;
		}
	}
}
