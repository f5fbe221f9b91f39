/*
 * Holds one discounted good. The daily screen parses it from a target's JSON, and the time-limited
 * screen fills it field by field.
 */
using Base;

	public class DailyLimitBuyData 
	{
		public int id;
		public float discounted;
		public int costValue;
		public int discountValue;
		public int costType = 1002;
		public int maxCount;
		public int remain;
		public int vipLimit;
		public int hasBuy;	
		public KnapsackItem item;
		public int day;

	public DailyLimitBuyData()
		{

		}

		public DailyLimitBuyData(JsonValue json)
		{
			id = json.Get("id").GetInt();						
			// The discount arrives scaled by ten, so 80 becomes 8.0. A price of 100 then costs
			// (int)(100*8/10)=80, with any fraction truncated.
			discounted = json.Get("discount").GetFloat()/10.00f;
			costValue = json.Get("price").GetInt ();
			discountValue = (int)(costValue*discounted/10f);
			remain = json.Get("remainCount").GetInt ();
			// When the key is absent, vipLimit stays 0, so no VIP tip is shown and the VIP check
			// always passes.
			if (json.HasKey ("vipLevel")) {
				vipLimit = json.Get ("vipLevel").GetInt ();
			}
			hasBuy = json.Get("hasBuy").GetInt();
			JsonValue itemObj = json.Get ("rewardInfo");
			if (itemObj.GetLength() >0){
				item = KnapsackItem.Create (itemObj.Get(0).Get("type").GetInt (),
					itemObj.Get(0).Get("num").GetInt (), 0);
			}else{
				item = new KnapsackItem ();
			}
		}
	}
