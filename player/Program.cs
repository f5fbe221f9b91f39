// The start: does the engine's part. It creates the boot object with the game's GameManager (which loads
// the scene named on the command line), runs frames, and reads device input from stdin, one command a
// line: click <object> [n] [<x> <y>] (a tap on the nth of that name, at that screen point), key <KeyCode>,
// wait <seconds>, add <prefab> | add <Type>[,<Type>…], dump, quit. At end of input it dumps the screen once.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

static class Program
{
	static void Main()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		// The game logs in first: the launch scene loads once the server has answered.
		for (int i = 0; i < 50 && HTSceneManager.GetInstance().GetCurScene() == null; i++)
			FrameLoop.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] cmd = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (cmd.Length == 0)
				continue;
			string arg = cmd.Length > 1 ? cmd[1].Trim() : "";
			switch (cmd[0])
			{
				case "click":
					string[] tap = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					int nth = tap.Length % 2 == 0 ? int.Parse(tap[1]) : 1;
					if (tap.Length >= 3)
						Input.Touch(float.Parse(tap[tap.Length - 2], CultureInfo.InvariantCulture), float.Parse(tap[tap.Length - 1], CultureInfo.InvariantCulture));
					GameObject target = FindActive(tap[0], ref nth);
					if (target == null)
						Console.WriteLine("> no active object " + arg);
					else
						UICamera.Tap(target);
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
					break;
				case "wait":
					FrameLoop.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
					continue;
				case "add":
					Add(arg);
					break;
				case "dump":
					Console.Write(Dump());
					continue;
				case "quit":
					return;
				default:
					Console.WriteLine("> unknown command " + cmd[0]);
					continue;
			}
			FrameLoop.Frame();
		}
		Console.Write(Dump());
	}

	static void Add(string what)
	{
		if (File.Exists(Path.Combine(Application.streamingAssetsPath, "prefabs", what + ".json")))
		{
			UnityEngine.Object.Instantiate(Resources.Load<GameObject>(what)).name = what;
			return;
		}
		var go = new GameObject(what);
		foreach (string typeName in what.Split(','))
		{
			Type type = Resources.FindType(typeName.Trim());
			if (type == null)
				Console.WriteLine("> no prefab or component " + typeName);
			else
				go.AddComponent(type);
		}
	}

	/// <summary>The nth active object of that name, in the dump's order.</summary>
	static GameObject FindActive(string name, ref int nth)
	{
		foreach (GameObject root in FrameLoop.Roots)
		{
			GameObject found = FindActive(root.transform, name, ref nth);
			if (found != null)
				return found;
		}
		return null;
	}

	static GameObject FindActive(Transform t, string name, ref int nth)
	{
		if (!t.gameObject.activeInHierarchy)
			return null;
		if (t.name == name && --nth == 0)
			return t.gameObject;
		foreach (Transform child in t)
		{
			GameObject found = FindActive(child, name, ref nth);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>The active object tree with what a player sees: texts, sprites, animator parameters, turns, fog.</summary>
	static string Dump()
	{
		var sb = new StringBuilder("== screen\n");
		foreach (GameObject root in FrameLoop.Roots)
			Dump(root.transform, 0, sb);
		sb.AppendFormat("fog: {0} mode={1} start={2} end={3} density={4} color={5}\n", RenderSettings.fog, RenderSettings.fogMode,
				RenderSettings.fogStartDistance, RenderSettings.fogEndDistance, RenderSettings.fogDensity, RenderSettings.fogColor);
		return sb.ToString();
	}

	static void Dump(Transform t, int depth, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy)
			return;
		sb.Append(' ', depth * 2).Append(t.name);
		foreach (Component c in t.gameObject.GetComponents<Component>())
		{
			if (c is UILabel label)
				sb.Append(" \"").Append(label.text).Append('"');
			else if (c is UISprite sprite)
				sb.Append(" [").Append(sprite.spriteName).Append(']');
			else if (c is Animator animator)
				sb.Append(" {").Append(string.Join(", ", animator.m_Parameters.Select(p => p.Key + "=" + p.Value))).Append('}');
		}
		if (t.localEulerAngles.z != 0)
			sb.AppendFormat(CultureInfo.InvariantCulture, " turned {0:0.#}°", (t.localEulerAngles.z + 180) % 360 - 180);
		sb.Append('\n');
		foreach (Transform child in t)
			Dump(child, depth + 1, sb);
	}
}
