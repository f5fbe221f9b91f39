using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a new run of the game: an empty scene, time at zero, no singletons yet,
/// no launch scene.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		FrameLoop.Reset();
		foreach (Type type in typeof(GameManager).Assembly.GetTypes())
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType == type && !f.IsInitOnly && !f.IsLiteral)
					f.SetValue(null, null);
		GameManager.launchArgs = new string[0];
	}

	protected static GameObject NewObject(string name, params Type[] components)
	{
		return new GameObject(name, components);
	}
}
