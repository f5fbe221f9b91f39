using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new play session: an empty scene, time at zero, no launch scene.</summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		FrameLoop.Reset();
		GameManager.launchArgs = new string[0];
	}

	protected static GameObject NewObject(string name, params System.Type[] components)
	{
		return new GameObject(name, components);
	}
}
