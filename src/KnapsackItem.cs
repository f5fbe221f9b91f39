/*
 * A stack of one item type in the player's bag, or in a cost or a reward: {type, num}.
 */
public class KnapsackItem
{
	public int type;
	public int num;

	public static KnapsackItem Create(int type, int num, int unused)
	{
		KnapsackItem item = new KnapsackItem();
		item.type = type;
		item.num = num;
		return item;
	}

	public void Init(JsonValue json)
	{
		type = json.Get("type").GetInt();
		num = json.Get("num").GetInt();
	}

	public int GetItemType()
	{
		return type;
	}

	public int GetNum()
	{
		return num;
	}

	/// <summary>The bag type of an item type as a reward names it: rewards name equipment by its
	/// bag type too, so it is the same.</summary>
	public static int ConvertEquipType(int type)
	{
		return type;
	}
}
