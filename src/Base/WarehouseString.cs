/*
 * Provides, as a lazily created singleton, a fixed set of string keys for warehouse titles and
 * tips. Discard drops the instance, so the next GetInstance builds a new one.
 */
namespace Base
{
    public class WarehouseString
    {
        /// <summary>
        /// Some values differ from their field names (this field holds "get_ways_label"), so match
        /// on the value and not the name.
        /// </summary>
        public readonly string warehouse_title_getways = "get_ways_label";
        public readonly string warehouse_title_use = "warehouse_title_use";
        public readonly string warehouse_title_summon = "warehouse_title_summon";
        public readonly string warehouse_title_advance = "warehouse_title_advance";
        public readonly string warehouse_title_expfull = "warehouse_title_expfull";
        public readonly string warehouse_tip_useexppotionfail = "warehouse_tip_useexppotionfail";
        public readonly string warehouse_tip_eidolon_max_lvexp = "warehouse_tip_eidolon_max_lvanexp";
        public readonly string warehouse_tip_continuepresseidolon = "warehouse_tip_continuepresseidolon";
        public readonly string warehouse_title_putintobag = "b_w_bot_put_btn_label";
        public readonly string warehouse_title_sell = "b_w_bot_sell_btn_label";
        public readonly string warehouse_tip_exppotion_notenough = "warehouse_tip_exppotion_notenough";
        public readonly string warehouse_title_consumables = "warehouse_title_consumables";
        public readonly string warehouse_title_sellprice = "warehouse_title_sellprice";
        public readonly string warehouse_title_waydontdesc = "warehouse_title_waydontdesc";

        /// <summary>
        /// Private, so GetInstance is the only way to create one.
        /// </summary>
        private WarehouseString()
        {

        }
        private static WarehouseString instance_ = null;

        /// <summary>
        /// Creates the instance on the first call, or on the first call after Discard.
        /// </summary>
        public static WarehouseString GetInstance()
        {
            if (instance_ == null)
            {
                instance_ = new WarehouseString();
            }
            return instance_;
        }

        /// <summary>
        /// Holders of the old instance keep it; only later GetInstance calls get a fresh one.
        /// </summary>
        public void Discard()
        {
            instance_ = null;
        }
    }
}
