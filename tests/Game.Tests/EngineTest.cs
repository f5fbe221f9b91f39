using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a new run of the game: an empty scene, time at zero, no singletons yet,
/// no launch scene, and an empty folder of server replies (see Reply).</summary>
public abstract class EngineTest
{
	static readonly string Replies = Path.Combine(Path.GetTempPath(), "game-tests-replies-" + Environment.ProcessId);

	protected EngineTest()
	{
		FrameLoop.Reset();
		foreach (Type type in typeof(GameManager).Assembly.GetTypes())
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType == type && !f.IsInitOnly && !f.IsLiteral)
					f.SetValue(null, null);
		GameManager.launchArgs = new string[0];
		if (Directory.Exists(Replies))
			Directory.Delete(Replies, true);
		Directory.CreateDirectory(Replies);
		Environment.SetEnvironmentVariable("GAME_SERVER_REPLIES", Replies);
		GameServer.requests.Clear();
	}

	protected static GameObject NewObject(string name, params Type[] components)
	{
		return new GameObject(name, components);
	}

	/// <summary>The game server stand-in answers command cmd with this JSON from now on.</summary>
	protected static void Reply(int cmd, string json)
	{
		File.WriteAllText(Path.Combine(Replies, cmd + ".json"), json);
	}

	/// <summary>The game from the start with this login reply and these launch args, once the scene has loaded.</summary>
	protected static void StartGame(string login, params string[] launchArgs)
	{
		Reply((int)NetType.CG_REQ_LOGIN, login);
		GameManager.launchArgs = launchArgs;
		new GameObject("GameManager").AddComponent<GameManager>();
		FrameLoop.Frames(2);
	}

	/// <summary>The active object of that name in the scene; null when there is none.</summary>
	protected static GameObject FindActive(string name)
	{
		foreach (GameObject root in FrameLoop.Roots)
		{
			GameObject go = root.name == name ? root : FindObjBJUtility.FindChild(root, name);
			if (go != null && go.activeInHierarchy)
				return go;
		}
		return null;
	}

	/// <summary>A tap on the active object of that name (as the player's click), then one frame.</summary>
	protected static void Click(string name)
	{
		GameObject go = FindActive(name);
		Assert.True(go != null, "no active object " + name);
		UICamera.Tap(go);
		FrameLoop.Frame();
	}

	protected static string Text(string name)
	{
		return FindActive(name).GetComponent<UILabel>().text;
	}
}
