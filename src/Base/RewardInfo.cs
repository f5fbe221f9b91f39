/*
 * Items given or taken: a list of {type, num}.
 */
using System.Collections.Generic;

namespace Base
{
	public class RewardInfo
	{
		public List<KnapsackItem> items = new List<KnapsackItem>();

		/// <summary>A cost [{type, num}, …]; null is no cost.</summary>
		public void InitCostInfo(JsonValue json)
		{
			items.Clear();
			for (int i = 0; json != null && i < json.GetLength(); i++)
			{
				KnapsackItem item = new KnapsackItem();
				item.Init(json.Get(i));
				items.Add(item);
			}
		}
	}
}
