// Stand-in for the Unity engine's static services: Time, Input (fed by the player), Debug (to the
// console), Random, Screen, RenderSettings, LayerMask (a fixed table of layer names), GUI, the yield
// instructions and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			frameCount++;
			deltaTime = step * timeScale;
			time += deltaTime;
			realtimeSinceStartup += step;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			deltaTime = 0f;
			time = 0f;
		}
	}

	public enum KeyCode
	{
		A, I, S,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

		static Input()
		{
			Reset();
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Down.Contains(key);
		}

		/// <summary>Stand-in only: the device reports the key pressed during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			s_Down.Add(key);
		}

		internal static void EndFrame()
		{
			s_Down.Clear();
		}

		/// <summary>The screen point (pixels from the bottom left) of the last touch; the screen's centre before any.</summary>
		public static Vector3 mousePosition { get; private set; }

		/// <summary>Stand-in only: the device reports a touch at that screen point.</summary>
		public static void Touch(float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
		}

		internal static void Reset()
		{
			EndFrame();
			Touch(Screen.width / 2f, Screen.height / 2f);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("[Warning] " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("[Error] " + message);
		}

		public static void LogException(Exception e)
		{
			Console.Error.WriteLine("[Exception] " + e);
		}
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random(0);

		/// <summary>An int in [min, max).</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : s_Random.Next(min, max);
		}

		/// <summary>A float in [min, max].</summary>
		public static float Range(float min, float max)
		{
			return min + (float)s_Random.NextDouble() * (max - min);
		}
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
		public static float fogDensity = 0.01f;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f);
	}

	public struct LayerMask
	{
		static readonly string[] s_Names = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Charactor", "BattleEffectCamera", "BattleUI", "BattleEffectUI", "MainCamera", "Scene", "NGUI", "Effect"
		};

		public static int NameToLayer(string layerName)
		{
			return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(s_Names, layerName);
		}
	}

	public static class GUI
	{
		/// <summary>No one drags it here: the value stays as given.</summary>
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue)
		{
			return value;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}
}
