/*
 * Holds, as a singleton, the warehouse config tables and answers lookups on them. Init is a
 * coroutine that fills the tables one at a time and yields between them: item prices and gift
 * boxes keyed by item id, then zone actions split into two maps, and finally it computes the time
 * of the daily temporary-bag clear. Lookups return null or 0 for unknown ids, but they read the
 * dictionaries directly, so Init must have run first. Clear unregisters from MonitorManager and
 * drops the price and gift tables.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Base
{
	public class WarehouseManager : IBaseManager
	{
        const string ITEM_PRICE_CONFIG_PATH = "GameConfigGuideItem";
        const string GIFT_BOX_PATH = "GameConfigChest";
        const string ACTION_ZONE_PATH = "GameConfigZoneAction";
        
        public const float delayPull = 0.2f;

	    /// <summary>
	    /// Price configs keyed by item id; if ids repeat, the first row in the config wins.
	    /// </summary>
	    Dictionary<int, ItemPriceConfig> itemPriceData_ = null;
        Dictionary<int, GiftItemConfig> giftItemData_;
        Dictionary<int, ZoneAction> zoneActions = null;
        Dictionary<int, ZoneAction> flowerActions = null;

        /// <summary>
        /// Absolute time of the next temporary-bag clear, in the same seconds as
        /// GameManager.GetCurrentTime.
        /// </summary>
        private long tempTime_ = 0;

        long secPerHour_ = 3600;

	    #region init
	    static WarehouseManager instance_ = null;
	    private LSharpBehavior behavior_;

		/// <summary>
		/// Each new manager calls Destroy on any previous instance and replaces it, so GetInstance
		/// always returns the latest one built.
		/// </summary>
		public WarehouseManager(LSharpBehavior behavior)
		{
		    behavior_ = behavior;
		    if (instance_ != null)
		    {
		        instance_.Destroy();
            }
            instance_ = this;
		}

		void Destroy()
        {
        }

		public static WarehouseManager GetInstance()
        {
            return instance_;
        }

        /// <summary>
        /// After this, price and gift lookups need another Init before they can be used.
        /// </summary>
        public void Clear()
        {
            MonitorManager.GetInstance().Remove(this);
            if (itemPriceData_ != null)
            {
                itemPriceData_.Clear();
                itemPriceData_ = null;
            }

            if (giftItemData_ != null)
            {
                giftItemData_.Clear();
                giftItemData_ = null;
            }
        }

        public IEnumerator Init()
        {
            MonitorManager.GetInstance().Add(this);
            itemPriceData_ = new Dictionary<int, ItemPriceConfig>();
            var json = BJUtility.LoadJsonConfig(ITEM_PRICE_CONFIG_PATH).Get("root");
            for (int i = 0; i < json.GetLength(); ++i)
            {
                ItemPriceConfig config = new ItemPriceConfig(json.Get(i));
                // Duplicate item ids keep the first row and skip later ones.
                if (!itemPriceData_.ContainsKey(config.GetItemId()))
                {
                    itemPriceData_[config.GetItemId()] = config;
                }
            }

            // Yielding between tables spreads the loading over several frames when this runs as a
            // coroutine.
            yield return 1;
            
            giftItemData_ = new Dictionary<int, GiftItemConfig>();
            JsonValue giftJson = BJUtility.LoadJsonConfig(GIFT_BOX_PATH).Get("root");
            for (int i = 0; i < giftJson.GetLength(); i++)
            {
                GiftItemConfig config = new GiftItemConfig();
                config.Init(giftJson.Get(i));
                if (!giftItemData_.ContainsKey(config.GetItemId()))
                {
                    giftItemData_[config.GetItemId()] = config;
                }
            }

            yield return 1;

            zoneActions = new Dictionary<int, ZoneAction>();
            //鲜花区域
            flowerActions = new Dictionary<int, ZoneAction>();

            var zoneAct = BJUtility.LoadJsonConfig(ACTION_ZONE_PATH).Get("root");
            for (int i = 0; i < zoneAct.GetLength(); i++)
            {
                JsonValue row = zoneAct.Get(i);
                var action = new ZoneAction();
                action.id = row.Get("id").GetInt();
                action.type = row.Get("type").GetInt();
                action.costMoney = row.Get("costMoney").GetInt();
                action.intimacy = row.Get("intimacy").GetInt();
                action.popularity = row.Get("popularity").GetInt();
                action.flower = row.Get("flower").GetInt();
                action.dayMaxCount = row.Get("dailyMaxCount").GetInt();
                RewardInfo info = new RewardInfo();
                // The row holds costInfo as a JSON string, so it is parsed a second time into an
                // object.
                info.InitCostInfo(JsonUtility.ToObjectFromJS(row.Get("costInfo").GetString()));
                action.costinfo = info;
                // Type 1 rows go to flowerActions keyed by id. All other rows are keyed by type,
                // so a later row of the same type overwrites an earlier one (last wins, unlike the
                // price table).
                if (action.type != 1)
                {
                    zoneActions[action.type] = action;
                }
                else
                {
                    flowerActions[action.id] = action;
                }
            }

            SetCountdown();
            yield return 1;
        }

        public Dictionary<int, ZoneAction> GetZoneActions()
        {
            return zoneActions;
        }

        public Dictionary<int, ZoneAction> GetFlowerActions()
        {
            return flowerActions;
        }

        public GiftItemConfig GetGiftItemConfig(int itemId)
        {
            if (giftItemData_.ContainsKey(itemId))
            {
                return giftItemData_[itemId];
            }

            return null;
        }

        public ItemPriceConfig GetItemPriceConfig(int itemId)
        {
            if (itemPriceData_.ContainsKey(itemId))
            {
                return itemPriceData_[itemId];
            }

            return null;
        }

        /// <summary>
        /// Returns 0 and logs a warning when the item has no price config.
        /// </summary>
        public int GetItemPrice(int itemId, string equipid = null)
        {
            ItemPriceConfig config = null;

            if (itemPriceData_.ContainsKey(itemId))
            {
                config = itemPriceData_[itemId];
            }

            if (config == null)
            {
                BJDebug.LogWarning("item : " + itemId + "没有配置价格");
                return 0;
            }

            return config.GetPrice();
        }

        /// <summary>
        /// Returns currency type 0 and logs a warning when the item has no price config.
        /// </summary>
        public int GetItemCurrencyType(int itemId, string equipid = null)
        {
            ItemPriceConfig config = null;

            if (itemPriceData_.ContainsKey(itemId))
            {
                config = itemPriceData_[itemId];
            }

            if (config == null)
            {
                BJDebug.LogWarning("item : " + itemId + "没有配置价格");
                return 0;
            }

            return config.GetCurrencyType();
        }

        public List<HeroEquipmentInfo> GetTempEquipmentList()
        {
            return HeroManager.GetInstance().GetTempEquipmentMap().Values.ToList();
        }

        /// <summary>
        /// Converts the current time in seconds to milliseconds, then takes the local time of day
        /// to the minute. For example, 14:30 gives (14 + 30/60) * 3600 = 52200. With a clear hour
        /// of 5 (18000), the current time is past it, so the wait is 18000 + 86400 - 52200 = 52200
        /// seconds. That wait is then added to the current time. At exactly the clear time, the
        /// wait is 0.
        /// </summary>
        public void SetCountdown()
        {
            var time = BJUtility.ToDataTime(GameManager.GetInstance().GetCurrentTime() * 1000);
            var curTime = (long) ((float.Parse(time.ToLocalTime().ToString("HH")) +
                                   float.Parse(time.ToLocalTime().ToString("mm")) / 60) * secPerHour_);
            var setTime = GlobalConfig.GetInstance().GetClearTempBagTime() * secPerHour_;
            tempTime_ = curTime > setTime ? setTime + 24 * secPerHour_ - curTime : setTime - curTime;
            tempTime_ = tempTime_ + GameManager.GetInstance().GetCurrentTime();
        }
        #endregion

        /// <summary>
        /// Quality comes from the price config, or 0 without one. Ids from 830001 to 869999 take it
        /// from the FashionData level in bands of 20: levels 0-19 give 0, 20-39 give 2, 40-59 give
        /// 3, 60-79 give 4, 80-99 give 5, and 100 or more give 6. A negative level keeps the config
        /// quality. The label takes that quality's color.
        /// </summary>
        public void RefreshItemNameLabColor(UILabel nameLab, int id)
        {
            var config = GetItemPriceConfig(id);
            var quality = 0;
            if (config != null)
            {
                quality = config.GetQuality();
            }

            if (id <= 869999 && id >= 830001)
            {
                var data = new FashionData();
                data.RefreshData(id);
                var lv = data.GetFashionLv();
                if (lv >= 0 && lv < 20)
                {
                    quality = 0;
                }
                else if (lv >= 20 && lv < 40)
                {
                    quality = 2;
                }
                else if (lv >= 40 && lv < 60)
                {
                    quality = 3;
                }
                else if (lv >= 60 && lv < 80)
                {
                    quality = 4;
                }
                else if (lv >= 80 && lv < 100)
                {
                    quality = 5;
                }
                else if (lv >= 100)
                {
                    quality = 6;
                }
            }
            nameLab.color = GlobalConfig.GetInstance().GetQualityColor(quality);
        }


        /// <summary>
        /// Returns the absolute clear time, not the time left; the time left is this value minus
        /// the current time.
        /// </summary>
        public long GetCountdown()
        {
            return tempTime_;
        }

        /// <summary>
        /// Inclusive range check: 3201 and 3299 both count.
        /// </summary>
        public bool IsGiftItem(int typeId)
        {
            return typeId >= 3201 && typeId <= 3299;
        }

        public List<KnapsackItem> GetBagItemsById(int typeId)
        {
            return new List<KnapsackItem>();
        }
    }

}
