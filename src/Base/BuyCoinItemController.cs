/*
 * Fills one coin-purchase row from its JSON entry: the cost, the coins received, and a crit label
 * only when the coinCrit multiplier exceeds 1. Create clones the row template under the parent,
 * activates it and fills it.
 */
using UnityEngine;
using SystemDelegate;
using Newtonsoft.Json;

namespace Base
{
    public class BuyCoinItemController
    {
        public UILabel itemCostNum_;
        public UILabel itemGetNum_;
        public UILabel critNum_;
        protected LSharpBehavior  behavior_;

        public BuyCoinItemController(LSharpBehavior behavior)
        {
            behavior_ = behavior;
            itemCostNum_ = behavior_.GetLabel("buy_coin_cost_label");
            itemGetNum_ = behavior_.GetLabel("buy_coin_get_label");
            critNum_ = behavior_.GetLabel("buy_coin_crit_label");
        }

        public static BuyCoinItemController Create(GameObject parentObj, GameObject preObj, JsonValue json)
        {
            GameObject go = NGUITools.AddChild(parentObj, preObj);
            go.SetActive(true);
            BuyCoinItemController ctrl = BaseBehavior.GetControllerObj<BuyCoinItemController>(go);
            ctrl.Init(json);
            return ctrl;
        }

        public void Init(JsonValue json)
        {
            itemCostNum_.text = json.Get("costNum").GetInt().ToString();
            itemGetNum_.text = json.Get("coin").GetInt().ToString();
            int crit = json.Get("coinCrit").GetInt();
            // A crit of 1 or less hides the label; e.g. coinCrit 3 puts "3" into the localized
            // format.
            if (crit > 1)
            {
                critNum_.gameObject.SetActive(true);
                critNum_.text = string.Format(LanguageManager.GetInstance().GetText("buy_coin_crit_label"), crit.ToString());
            }
            else
            {
                critNum_.gameObject.SetActive(false);
            }
        }
    }
}
