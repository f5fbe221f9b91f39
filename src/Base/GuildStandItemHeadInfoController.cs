/*
 * The head of a panel about one item (L# controller on the panel's behaviour): the item's icon,
 * its name in its quality's colour, and its description (text "item_<type>_des").
 */
namespace Base
{
	public class GuildStandItemHeadInfoController
	{
		/// <summary>equipment: the hero's equipment piece shown, or null for a bag item.</summary>
		public GuildStandItemHeadInfoController(LSharpBehavior behavior, int type, HeroEquipmentInfo equipment)
		{
			behavior.GetCtrl("item_head_icon_bg").GetComponent<KnapsackIconView>().Refresh(type, true);
			UILabel name = behavior.GetLabel("item_head_name_label");
			name.text = KnapsackManager.GetInstance().GetItemName(type);
			WarehouseManager.GetInstance().RefreshItemNameLabColor(name, type);
			behavior.GetLabel("item_head_des_label").text = LanguageManager.GetInstance().GetText("item_" + type + "_des");
		}
	}
}
