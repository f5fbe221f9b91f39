/*
 * The eidolon hand-book, the book of every companion of the game. Create opens its panel at a
 * companion (0 = at the start of the book); the book's pages are the panel's own view.
 */
using UnityEngine;

namespace Base
{
	public class EidolonHandBookController
	{
		private const string PANEL_PATH = "EidolonHandBookPanel";

		public EidolonHandBookController(LSharpBehavior behavior)
		{
		}

		public static EidolonHandBookController Create(int eidolonId)
		{
			GameObject go = AssetBundleLoad.Instance.CreateGameObject(PANEL_PATH);
			return BaseBehavior.GetControllerObj<EidolonHandBookController>(go);
		}
	}
}
