/*
 * Loads the game's assets by name and creates objects from its prefabs. The last object created
 * from each prefab is remembered, so that a scene's object can be found again (GetSpecialObj) or
 * dropped (RemoveSpeicalObj) when the scene changes.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using AssetBundles;
using UnityEngine;

public class AssetBundleLoad
{
	static AssetBundleLoad instance_;
	readonly Dictionary<string, GameObject> specialObjs_ = new Dictionary<string, GameObject>();

	public static AssetBundleLoad Instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new AssetBundleLoad();
			return instance_;
		}
	}

	/// <summary>The asset of that name; ext is the file type it has in the bundle. A prefab that no bundle
	/// holds (no res/prefabs file) is null, as the engine gives it: callers fall back to another one.</summary>
	public T LoadObject<T>(string name, string ext) where T : Object
	{
		if (typeof(T) == typeof(GameObject) && !File.Exists(Path.Combine(Application.streamingAssetsPath, "prefabs", name + ".json")))
			return null;
		return AssetBundleManager.LoadAsset<T>(name);
	}

	/// <summary>A new object made from the prefab (a blank one for art that has no file), named as the
	/// prefab, in the scene.</summary>
	public GameObject CreateGameObject(string name)
	{
		GameObject go = Object.Instantiate(AssetBundleManager.LoadAsset<GameObject>(name));
		go.name = name;
		specialObjs_[name] = go;
		return go;
	}

	public IEnumerator LoadGameObjectAsync(string name)
	{
		LoadObject<GameObject>(name, ".prefab");
		yield return null;
	}

	/// <summary>Bundles are never unloaded here, so how long one is kept makes no difference.</summary>
	public void SetObjPriority(BJABPriority priority, string name)
	{
	}

	public GameObject GetSpecialObj(string name)
	{
		GameObject go;
		return specialObjs_.TryGetValue(name, out go) && go != null ? go : null;
	}

	public void RemoveSpeicalObj(string name)
	{
		Object.Destroy(GetSpecialObj(name));
		specialObjs_.Remove(name);
	}
}
