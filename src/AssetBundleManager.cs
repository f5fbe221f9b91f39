/*
 * The asset bundles: an asset by its name. The game's bundles are the prefabs of res/prefabs here,
 * read through the engine's asset loading.
 */
using UnityEngine;

namespace AssetBundles
{
	public static class AssetBundleManager
	{
		public static T LoadAsset<T>(string assetName) where T : Object
		{
			return Resources.Load<T>(assetName);
		}
	}
}
