/*
 * A list of rows cloned from a template under this object. Init makes (or reuses) one row for each
 * index and has the callback fill it; UpdateItem has the callback fill the shown rows again. Rows
 * past the count are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIEndlessList : MonoBehaviour
{
	public delegate void OnInitItem(GameObject go, int realIndex);

	OnInitItem onInitItem_;
	int count_;
	readonly List<GameObject> items_ = new List<GameObject>();

	public void Init(OnInitItem onInitItem, int count, GameObject template)
	{
		onInitItem_ = onInitItem;
		count_ = count;
		while (items_.Count < count)
			items_.Add(NGUITools.AddChild(gameObject, template));
		UpdateItem();
	}

	public void UpdateItem()
	{
		for (int i = 0; i < items_.Count; i++)
		{
			items_[i].SetActive(i < count_);
			if (i < count_)
				onInitItem_(items_[i], i);
		}
	}
}
