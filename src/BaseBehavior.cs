/*
 * Base of the behaviours that run a controller: a plain class of the game's scripts (an L#
 * controller) built as new T(behavior) and kept by the object's LSharpBehavior.
 */
using System;
using UnityEngine;

public class BaseBehavior : MonoBehaviour
{
	/// <summary>The controller of type T that the object's LSharpBehavior runs, made on the first call
	/// (the object gets an LSharpBehavior if it has none).</summary>
	public static T GetControllerObj<T>(GameObject go)
	{
		LSharpBehavior behavior = BJUtility.AddComponentIfNull<LSharpBehavior>(go);
		if (!(behavior.controller_ is T))
			behavior.controller_ = Activator.CreateInstance(typeof(T), new object[] { behavior });
		return (T)behavior.controller_;
	}
}
