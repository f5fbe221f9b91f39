/*
 * The game's log, to the engine's console. LogCR and LogCG are the red and green highlighted lines.
 */
using UnityEngine;

public static class BJDebug
{
	public static bool EnableDebug = true;

	public static void Log(string message)
	{
		if (EnableDebug)
			Debug.Log(message);
	}

	public static void LogWarning(string message)
	{
		if (EnableDebug)
			Debug.LogWarning(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}

	public static void LogCR(string message)
	{
		Log("<color=red>" + message + "</color>");
	}

	public static void LogCG(string message)
	{
		Log("<color=green>" + message + "</color>");
	}
}
