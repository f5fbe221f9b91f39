/*
 * Puts UI objects under a parent and sets a sprite from an atlas.
 */
using UnityEngine;

public static class NGUIUtility
{
	/// <summary>Moves child under parent, keeping its local position, rotation and scale.</summary>
	public static void SetParent(GameObject child, GameObject parent)
	{
		child.transform.SetParent(parent.transform, false);
	}

	/// <summary>Moves child under parent, at the parent's origin with no rotation and unit scale.</summary>
	public static void SetParentToIdentity(GameObject child, GameObject parent)
	{
		SetParent(child, parent);
		child.transform.localPosition = Vector3.zero;
		child.transform.localRotation = Quaternion.identity;
		child.transform.localScale = Vector3.one;
	}

	/// <summary>Shows the named sprite of the named atlas on the UISprite of t.</summary>
	public static void SetAtlas(string atlas, Transform t, string sprite)
	{
		UISprite s = t.GetComponent<UISprite>();
		s.atlas = AssetBundleLoad.Instance.LoadObject<UIAtlas>(atlas, ".prefab");
		s.spriteName = sprite;
	}
}
