/*
 * The game's currencies (items of the bag, e.g. 1002).
 */
public static class Currency
{
	/// <summary>Tells the player there is not enough of that currency
	/// ("knapsack_item_&lt;type&gt;_not_enough_tip").</summary>
	public static void CreateNoEnoughCurrencyTip(int type)
	{
		WeakTipController.Create(LanguageManager.GetInstance().GetText("knapsack_item_" + type + "_not_enough_tip"), true);
	}
}
