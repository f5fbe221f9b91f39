/*
 * A bundle's list of prefabs (a hero's skill set, the buff loops), found by name.
 */
using System.Collections.Generic;
using UnityEngine;

public class GoContainer : MonoBehaviour
{
	public List<GameObject> prefabs = new List<GameObject>();

	/// <summary>The prefab of that name; null when the container has none.</summary>
	public GameObject GetPrefab(string name)
	{
		return prefabs.Find(prefab => prefab != null && prefab.name == name);
	}
}
