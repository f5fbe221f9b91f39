/*
 * The player's bag: the count of each item type, from the login reply's "items" part
 * [{type, num}]. Currencies are items too (1002 = diamonds).
 */
using System.Collections.Generic;
using UnityEngine;

public class KnapsackManager
{
	static KnapsackManager instance_;
	readonly Dictionary<int, KnapsackItem> items_ = new Dictionary<int, KnapsackItem>();

	public const int DIAMOND = 1002;

	public static KnapsackManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new KnapsackManager();
		return instance_;
	}

	public void Init(JsonValue items)
	{
		items_.Clear();
		for (int i = 0; i < items.GetLength(); i++)
		{
			KnapsackItem item = new KnapsackItem();
			item.Init(items.Get(i));
			items_[item.GetItemType()] = item;
		}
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

	public int GetDiamond()
	{
		return GetItemNum(DIAMOND);
	}

	/// <summary>The item's name: the text of "item_&lt;type&gt;_name".</summary>
	public string GetItemName(int type)
	{
		return LanguageManager.GetInstance().GetText("item_" + type + "_name");
	}

	/// <summary>A new icon of the item under parent (prefab EidolonIconBg for an eidolon, else
	/// ItemIconBg), without its count when hideNum, greyed when isGray.</summary>
	public KnapsackIconView CreateIconBgView(int type, GameObject parent, bool hideNum, bool isGray)
	{
		string prefab = GlobalConfig.GetInstance().IsEidolonById(type) ? "EidolonIconBg" : "ItemIconBg";
		GameObject go = NGUITools.AddChild(parent, AssetBundleLoad.Instance.LoadObject<GameObject>(prefab, ".prefab"));
		KnapsackIconView view = go.GetComponent<KnapsackIconView>();
		view.Refresh(type, GetItemNum(type), hideNum);
		view.icon_.color = isGray ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
		return view;
	}
}
