/*
 * An item cell (L# controller): the item's icon (made under the cell on the first Refresh), its
 * name and a star row. Create clones the cell template under a parent, shows it and fills it.
 */
using System.Linq;
using UnityEngine;

namespace Base
{
	public class KnapsackItemController
	{
		protected LSharpBehavior behavior_;
		protected UILabel nameLabel_;
		protected UILabel starLabel_;
		protected KnapsackIconView iconView_;

		public KnapsackItemController(LSharpBehavior behavior)
		{
			behavior_ = behavior;
			nameLabel_ = behavior_.GetLabel("knapsack_item_name_label");
			starLabel_ = behavior_.GetLabel("knapsack_item_star_label");
			starLabel_.gameObject.SetActive(false);
		}

		public static GameObject Create(GameObject template, GameObject parent, KnapsackItem item, bool hideNum, bool isGray)
		{
			GameObject go = NGUITools.AddChild(parent, template);
			go.SetActive(true);
			BaseBehavior.GetControllerObj<KnapsackItemController>(go).Refresh(item, hideNum, isGray);
			return go;
		}

		public void Refresh(KnapsackItem item, bool hideNum, bool isGray)
		{
			if (iconView_ == null)
				iconView_ = KnapsackManager.GetInstance().CreateIconBgView(item.GetItemType(), behavior_.gameObject, hideNum, isGray);
			iconView_.Refresh(item.GetItemType(), item.GetNum(), hideNum);
			nameLabel_.text = KnapsackManager.GetInstance().GetItemName(item.GetItemType());
		}

		public void RefreshNameColor(Color color)
		{
			nameLabel_.color = color;
		}

		/// <summary>Shows the star row: the star mark once for each star.</summary>
		public void RefreshEquipmentStar(int star, string mark)
		{
			starLabel_.gameObject.SetActive(true);
			starLabel_.text = string.Concat(Enumerable.Repeat(mark, star));
		}
	}
}
