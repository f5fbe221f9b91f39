/*
 * The promote screen's choice: whose model and texts it shows, the hero's or one of the player's
 * eidolons'. A tap on an entry of its list (PromoteItemController) makes that choice.
 */
using UnityEngine;

namespace Base
{
	public class PromoteController
	{
		private int curEidolonId_;

		public int GetCurEidolonId()
		{
			return curEidolonId_;
		}

		public void OnPlayerInit(GameObject go)
		{
			curEidolonId_ = HeroManager.GetInstance().GetHeroInfo().GetCharactorId();
		}

		public void RefreshEidolonModleText(EidolonInfo info)
		{
			curEidolonId_ = info.GetEidolonID();
		}
	}
}
