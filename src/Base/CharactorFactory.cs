/*
 * Loads character models (art: the prefab "charactor_<id>") in the background and puts them under
 * a parent: a hero dressed with its equipment models ("equipment_<id>"), or a plain character
 * (monster, dragon). AdaptToUIShow fits a loaded model for the UI's 3D camera.
 */
using System.Collections;
using System.Collections.Generic;
using SystemDelegate;
using UnityEngine;

namespace Base
{
	public class CharactorFactory
	{
		public const string CHARACTOR_PATH = "charactor_";
		public const string EQUIPMENT_PATH = "equipment_";
		public const string UI_LAYER = "UI";
		private static CharactorFactory instance_;

		public static CharactorFactory GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new CharactorFactory();
			}
			return instance_;
		}

		/// <summary>The hero id's model with each equipment's model on it; callback gets the hero.</summary>
		public IEnumerator LoadHeroAsnyc(int id, List<int> equipIds, GameObject parent, GoDelegate callback)
		{
			yield return LoadCharactorAsync(id, parent, (GameObject hero) => {
				foreach (int equipId in equipIds)
				{
					NGUIUtility.SetParentToIdentity(AssetBundleLoad.Instance.CreateGameObject(EQUIPMENT_PATH + equipId), hero);
				}
				callback(hero);
			});
		}

		public IEnumerator LoadCharactorAsync(int id, GameObject parent, GoDelegate callback)
		{
			yield return AssetBundleLoad.Instance.LoadGameObjectAsync(CHARACTOR_PATH + id);
			GameObject go = AssetBundleLoad.Instance.CreateGameObject(CHARACTOR_PATH + id);
			NGUIUtility.SetParentToIdentity(go, parent);
			callback(go);
		}

		/// <summary>Moves the model onto the layer that the UI's 3D camera draws; useOldRender keeps its
		/// battle lighting (nothing is drawn here, so only the layer changes).</summary>
		public void AdaptToUIShow(GameObject go, bool useOldRender)
		{
			NGUITools.SetLayer(go, LayerMask.NameToLayer(UI_LAYER));
		}
	}
}
