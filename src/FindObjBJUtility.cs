/*
 * Finds an object by name anywhere below another.
 */
using UnityEngine;

public static class FindObjBJUtility
{
	/// <summary>The first descendant of root with that name, depth-first, inactive ones included; null when absent.</summary>
	public static GameObject FindChild(GameObject root, string name)
	{
		foreach (Transform child in root.transform)
		{
			if (child.name == name)
				return child.gameObject;
			GameObject found = FindChild(child.gameObject, name);
			if (found != null)
				return found;
		}
		return null;
	}
}
