/*
 * The player's bag: the count of each item type.
 */
using System.Collections.Generic;

public class KnapsackManager
{
	static KnapsackManager instance_;
	readonly Dictionary<int, KnapsackItem> items_ = new Dictionary<int, KnapsackItem>();

	public static KnapsackManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new KnapsackManager();
		return instance_;
	}

	/// <summary>The stack of that type; an empty one when the player has none.</summary>
	public KnapsackItem GetItem(int type)
	{
		KnapsackItem item;
		return items_.TryGetValue(type, out item) ? item : KnapsackItem.Create(type, 0, 0);
	}

	public int GetItemNum(int type)
	{
		return GetItem(type).GetNum();
	}

	public void SetItemNum(int type, int num)
	{
		items_[type] = KnapsackItem.Create(type, num, 0);
	}

	public bool IsItemEnough(KnapsackItem cost)
	{
		return GetItemNum(cost.GetItemType()) >= cost.GetNum();
	}
}
