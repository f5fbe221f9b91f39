/*
 * The game's helpers written as methods of GameObject: go.GetControllerObj<T>(), go.ClearChild(),
 * go.AddComponentIfNull<T>().
 */
using UnityEngine;

public static class GameObjectExtension
{
	public static T GetControllerObj<T>(this GameObject go)
	{
		return BaseBehavior.GetControllerObj<T>(go);
	}

	public static void ClearChild(this GameObject go)
	{
		BJUtility.ClearChild(go);
	}

	public static T AddComponentIfNull<T>(this GameObject go) where T : Component
	{
		return BJUtility.AddComponentIfNull<T>(go);
	}
}
