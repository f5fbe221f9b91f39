// Stand-in for the game's server (not reachable here). The game's SocketManager hands it each request
// in-process: it logs the command id and JSON body and answers one frame later with the text of
// <replies>/<command id>.json, the folder from the setting GAME_SERVER_REPLIES (default
// stubs/GameServer/replies). No canned logic: without a reply file it answers {"sc":-1}.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class GameServer
{
	/// <summary>Each request as "&lt;command id&gt; &lt;body&gt;", oldest first.</summary>
	public static readonly List<string> requests = new List<string>();

	public static void Request(int cmd, string body, Action<string> answer)
	{
		requests.Add(cmd + " " + body);
		Debug.Log("[GameServer] request " + cmd + " " + body);
		string file = Path.Combine(RepliesFolder(), cmd + ".json");
		string reply = File.Exists(file) ? File.ReadAllText(file) : "{\"sc\":-1}";
		if (!File.Exists(file))
			Debug.Log("[GameServer] no reply file " + file);
		int frame = Time.frameCount;
		FrameLoop.AddTicker(() =>
		{
			if (Time.frameCount == frame)
				return true;
			answer(reply);
			return false;
		});
	}

	static string RepliesFolder()
	{
		string folder = Environment.GetEnvironmentVariable("GAME_SERVER_REPLIES");
		return string.IsNullOrEmpty(folder) ? Application.FindUp(Path.Combine("stubs", "GameServer", "replies")) : folder;
	}
}
