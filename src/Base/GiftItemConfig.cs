/*
 * A gift box item, a row of res/config/GameConfigChest.json: {id}.
 */
namespace Base
{
	public class GiftItemConfig
	{
		int itemId_;

		public void Init(JsonValue json)
		{
			itemId_ = json.Get("id").GetInt();
		}

		public int GetItemId()
		{
			return itemId_;
		}
	}
}
