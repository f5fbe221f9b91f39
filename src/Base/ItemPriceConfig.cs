/*
 * An item's sale price, a row of res/config/GameConfigGuideItem.json:
 * {id, price, currencyType, levelLimit, quality} (the hero level needed to sell it; the quality
 * colours its name).
 */
namespace Base
{
	public class ItemPriceConfig
	{
		int itemId_;
		int price_;
		int currencyType_;
		int levelLimit_;
		int quality_;

		public ItemPriceConfig(JsonValue json)
		{
			itemId_ = json.Get("id").GetInt();
			price_ = json.Get("price").GetInt();
			currencyType_ = json.Get("currencyType").GetInt();
			levelLimit_ = json.Get("levelLimit").GetInt();
			quality_ = json.Get("quality").GetInt();
		}

		public int GetItemId()
		{
			return itemId_;
		}

		public int GetPrice()
		{
			return price_;
		}

		public int GetCurrencyType()
		{
			return currencyType_;
		}

		public int GetLevelLimit()
		{
			return levelLimit_;
		}

		public int GetQuality()
		{
			return quality_;
		}
	}
}
