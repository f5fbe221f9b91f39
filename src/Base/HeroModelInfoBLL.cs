/*
 * The look of the player's hero model: its character id and the equipment it wears, taken from
 * HeroManager by RefreshData.
 */
using System.Collections.Generic;

namespace Base
{
	public class HeroModelInfoBLL
	{
		private int heroCharactorId_;
		private List<int> equipList_ = new List<int>();

		public void RefreshData()
		{
			HeroInfo hero = HeroManager.GetInstance().GetHeroInfo();
			heroCharactorId_ = hero.GetCharactorId();
			equipList_ = new List<int>(hero.GetEquipmentIds());
		}

		public int GetHeroCharactorId()
		{
			return heroCharactorId_;
		}

		public List<int> GetEquipList()
		{
			return equipList_;
		}
	}
}
