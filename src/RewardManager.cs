/*
 * Applies what a server reply gives or takes: its "items" part [{type, num}] holds the player's new
 * count of each item that changed (currencies are items too) and goes into the bag; the gains can
 * be shown in a tip.
 */
using System.Collections.Generic;

public class RewardManager
{
	static RewardManager instance_;

	public static RewardManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new RewardManager();
		return instance_;
	}

	/// <summary>showEffect: no reward effect is played here (effects are art).</summary>
	public void ProcessCurrency(JsonValue json, bool showTip, bool showEffect = false)
	{
		KnapsackManager bag = KnapsackManager.GetInstance();
		List<string> gains = new List<string>();
		JsonValue items = json.Get("items");
		for (int i = 0; i < items.GetLength(); i++)
		{
			KnapsackItem item = new KnapsackItem();
			item.Init(items.Get(i));
			int gain = item.GetNum() - bag.GetItemNum(item.GetItemType());
			if (gain > 0)
				gains.Add(bag.GetItemName(item.GetItemType()) + " +" + gain);
			bag.SetItemNum(item.GetItemType(), item.GetNum());
		}
		if (showTip && gains.Count > 0)
			WeakTipController.Create(string.Join(", ", gains));
	}
}
