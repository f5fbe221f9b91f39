/*
 * Runs the dialog for selling some number of one item type. Create loads the panel prefab and gets
 * the controller bound to it. Init then binds the widgets and click handlers, builds the item head
 * info and calls Refresh to show the unit price with a count of 1. The subtract, add and max
 * buttons keep mSellItemNum between 1 and the bag count from KnapsackManager by turning
 * button colliders on and off at the ends, and RefreshSelectNum recomputes the total each time.
 * Confirm sends the sell request; both the success and the failure callback close the panel.
 */
using System;
using UnityEngine;

namespace Base
{
    public class WarehouseItemSellController
    {
        private const string GUI_PATH = "WarehouseItemSellPanel";

        public  KnapsackIconView mOnePriceCurrencyView;

        public  KnapsackIconView mTotalPriceCurrencyView;

        public  GameObject subtractlBtnObj;

        public  GameObject addBtnObj;

        public  GameObject maxBtnObj;

        public  GameObject affirmSellBtnObj;

        public UILabel selectNumLabel;

        public UILabel getTotalPricesCurrencyLabel;

        public UILabel getOnePricesCurrencyLabel;

        public BJLanguageTextPair selectText;

        public BJLanguageTextPair affirmSellText;

        public  GameObject subtractlBtnNormal;

        public GameObject subtractlBtnDisabled;

        public GameObject addBtnNormal;

        public  GameObject addBtnDisabled;

        public  GameObject maxBtnNormal;

        public GameObject maxBtnDisabled;

        public BJLanguageTextPair getTotalPriceText;

        public UILabel getOnePriceText;

        public GameObject exitBtn_;

        GuildStandItemHeadInfoController mItemHeadInfoController;

        /// <summary>
        /// Called with the item type id and the count sold after a successful sale, before the
        /// panel closes; it may be left null.
        /// </summary>
        public Action<int, int> actSellItemSuccess;

        /// <summary>
        /// The chosen quantity. It starts at 1, and the buttons keep it within 1..bag count only
        /// because their colliders are disabled at each end.
        /// </summary>
        private int mSellItemNum = 1;
        private int mType = 0;
        private int mIsHeroEquipment = 0;

        /// <summary>
        /// Unit price from the price config, or 0 when the item has no price entry; the total is
        /// always recomputed from it.
        /// </summary>
        int mSellUnitPriceNum = 0;
        int mGetTotalPricesNum = 0;

        UIComponent mRoot;
        LSharpBehavior mBehavior;
        /// <summary>
        /// Only stores the behavior; the widget fields stay unset until InitModle reads them from
        /// it.
        /// </summary>
        public WarehouseItemSellController(LSharpBehavior behavior)
        {
            mBehavior = behavior;
        }

        /// <summary>
        /// Init runs on the controller resolved from the new panel object, so that instance is the
        /// one wired to the panel's widgets.
        /// </summary>
        public static WarehouseItemSellController Create(int type)
        {
            var controllerObject = AssetBundleLoad.Instance.CreateGameObject(GUI_PATH);
            WarehouseItemSellController ctrl = BaseBehavior.GetControllerObj<WarehouseItemSellController>(controllerObject);
            ctrl.Init(type);
            return ctrl;
        }

        /// <summary>
        /// InitModle must run first because Refresh uses the widget fields. mType must be set
        /// before the head info controller and Refresh read it.
        /// </summary>
        public void Init(int type)
        {
            InitModle();

            mType = type;

            mItemHeadInfoController = new GuildStandItemHeadInfoController(mBehavior, mType, null);

            Refresh();
        }

        public void InitModle()
        {
            mRoot = mBehavior.gameObject.GetComponent<UIComponent>();
            mOnePriceCurrencyView = mBehavior.GetCtrl("wis_get_one_prices_currency_bg").GetComponent<KnapsackIconView>();
            mTotalPriceCurrencyView = mBehavior.GetCtrl("wis_get_total_prices_currency_bg").GetComponent<KnapsackIconView>();

            subtractlBtnObj = mBehavior.GetCtrl("wis_subtractl_btn");
            addBtnObj = mBehavior.GetCtrl("wis_add_btn");
            maxBtnObj = mBehavior.GetCtrl("wis_max_btn");
            affirmSellBtnObj = mBehavior.GetCtrl("wis_affirm_sell_btn");
            exitBtn_ = mBehavior.GetCtrl("exitBtn");

            subtractlBtnNormal = mBehavior.GetCtrl("subtractl_btn_normal");
            subtractlBtnDisabled = mBehavior.GetCtrl("subtractl_btn_disabled");
            addBtnNormal = mBehavior.GetCtrl("add_btn_normal");
            addBtnDisabled = mBehavior.GetCtrl("add_btn_disabled");
            maxBtnNormal = mBehavior.GetCtrl("max_btn_normal");
            maxBtnDisabled = mBehavior.GetCtrl("max_btn_disabled");

            selectNumLabel = mBehavior.GetLabel("wis_select_num_label");
            getTotalPricesCurrencyLabel = mBehavior.GetLabel("wis_get_total_prices_currency_label");
            getOnePricesCurrencyLabel = mBehavior.GetLabel("wis_get_one_prices_currency_label");
            getTotalPriceText = mBehavior.GetTextPair("wis_get_total_prices_name_label");
            getOnePriceText = mBehavior.GetLabel("wis_get_onel_prices_name_label");

            selectText = mBehavior.GetTextPair("wis_select_label");
            affirmSellText = mBehavior.GetTextPair("wis_affirm_sell_btn_label");

            // Handlers are assigned with '=', so each one replaces any click handler set earlier
            // on that object.
            UIEventListener.Get(subtractlBtnObj).onClick = OnClickSubtractlBtn;
            UIEventListener.Get(addBtnObj).onClick = OnClickAddBtn;
            UIEventListener.Get(maxBtnObj).onClick = OnClickMaxBtn;
            UIEventListener.Get(affirmSellBtnObj).onClick = OnClickAffirmSellBtn;
            UIEventListener.Get(exitBtn_).onClick = OnExitPanel;
        }

        void Refresh()
        {
            subtractlBtnNormal.SetActive(true);
            subtractlBtnDisabled.SetActive(false);
            addBtnNormal.SetActive(true);
            addBtnDisabled.SetActive(false);
            maxBtnNormal.SetActive(true);
            maxBtnDisabled.SetActive(false);

            // The count starts at 1, so subtract starts disabled.
            subtractlBtnObj.GetComponent<Collider>().enabled = false;

            // When the bag holds exactly one of the item, add and max are disabled too, which
            // keeps the count fixed at 1.
            if (KnapsackManager.GetInstance().GetItemNum(mType) == 1)
            {
                addBtnObj.GetComponent<Collider>().enabled = false;
                maxBtnObj.GetComponent<Collider>().enabled = false;
            }

            mOnePriceCurrencyView.Refresh(WarehouseManager.GetInstance().GetItemCurrencyType(mType), false);
            mTotalPriceCurrencyView.Refresh(WarehouseManager.GetInstance().GetItemCurrencyType(mType), false);
            mSellUnitPriceNum = WarehouseManager.GetInstance().GetItemPrice( mType);
            mGetTotalPricesNum = mSellUnitPriceNum;
            // N0 adds group separators and drops decimals, e.g. 12500 shows as "12,500" under a
            // culture that uses commas.
            getOnePricesCurrencyLabel.text = string.Format("{0:N0}", mSellUnitPriceNum);
            RefreshSelectNum();
            selectText.Refresh();
            affirmSellText.Refresh();
            getTotalPriceText.Refresh();
            getOnePriceText.text = string.Format(LanguageManager.GetInstance().GetText("wis_get_onel_prices_name_label"));
        }

        void RefreshSelectNum()
        {
            // Shows chosen/owned, e.g. "3/10" with 3 chosen out of 10.
            selectNumLabel.text = string.Format("{0}/{1}", mSellItemNum, KnapsackManager.GetInstance().GetItemNum(mType));
            // Integer product, e.g. unit price 120 with 3 chosen gives 360.
            mGetTotalPricesNum = mSellUnitPriceNum * mSellItemNum;
            getTotalPricesCurrencyLabel.text = string.Format("{0:N0}", mGetTotalPricesNum);
        }

        public void OnClickSubtractlBtn(GameObject go)
        {
            // When the count is at the maximum, it is about to drop below it, so add and max are
            // enabled again before the decrement.
            if (mSellItemNum == KnapsackManager.GetInstance().GetItemNum(mType))
            {
                addBtnObj.GetComponent<Collider>().enabled = true;
                maxBtnObj.GetComponent<Collider>().enabled = true;
            }

            mSellItemNum--;

            // Reaching 1 disables subtract, so the buttons cannot take the count below 1.
            if (mSellItemNum == 1)
            {
                subtractlBtnObj.GetComponent<Collider>().enabled = false;
            }

            RefreshSelectNum();
        }

        public void OnClickAddBtn(GameObject go)
        {
            mSellItemNum++;

            if (mSellItemNum > 1)
            {
                subtractlBtnObj.GetComponent<Collider>().enabled = true;
            }

            // Reaching the bag count disables add and max, so the count cannot go past what is
            // owned.
            if (mSellItemNum == KnapsackManager.GetInstance().GetItemNum(mType))
            {
                addBtnObj.GetComponent<Collider>().enabled = false;
                maxBtnObj.GetComponent<Collider>().enabled = false;
            }

            RefreshSelectNum();
        }

        public void OnClickMaxBtn(GameObject go)
        {
            // Jumps straight to the full bag count, so only subtract stays usable.
            mSellItemNum = KnapsackManager.GetInstance().GetItemNum(mType);
            subtractlBtnObj.GetComponent<Collider>().enabled = true;
            addBtnObj.GetComponent<Collider>().enabled = false;
            maxBtnObj.GetComponent<Collider>().enabled = false;

            RefreshSelectNum();
        }

        public void OnClickAffirmSellBtn(GameObject go)
        {
            // The panel stays open while the request is pending, its confirm button off; one of the
            // two callbacks ends it. The request sends the item type as itemId and the chosen count
            // as itemNum.
            affirmSellBtnObj.GetComponent<Collider>().enabled = false;
            var command = new SocketNetCommand((short)NetType.CG_REQ_SELL_ITEM, SellItemSucceed, SellItemFail);
            command.AddField("isHeroEquipment", mIsHeroEquipment);
            command.AddField("itemId", mType);
            command.AddField("itemNum", mSellItemNum);
            SocketManager.GetInstance().Send(command);
        }

        public void SellItemSucceed(JsonValue json)
        {
            // Applies the currency carried in the server response.
            RewardManager.GetInstance().ProcessCurrency(json, true);

            if (actSellItemSuccess != null)
            {
                actSellItemSuccess(mType, mSellItemNum);
            }

            mRoot.End();
        }

        void SellItemFail(JsonValue jsonData)
        {
            // The message is chosen from local data, not from the response. If the hero's level is
            // below the item's configured level limit, the tip shows that limit; otherwise it
            // shows a generic failure text.
            if (WarehouseManager.GetInstance().GetItemPriceConfig(mType) != null && HeroManager.GetInstance().GetLevel() < WarehouseManager.GetInstance().GetItemPriceConfig(mType).GetLevelLimit())
            {
                WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("sell_item_need_level_not_enough"),
                    WarehouseManager.GetInstance().GetItemPriceConfig(mType).GetLevelLimit()), true);
            }
            else
            {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("sell_item_fail"), true);
            }

            // The panel closes on failure as well, so the player must reopen it to try again.
            mRoot.End();
        }

        /// <summary>
        /// Closes without sending any request.
        /// </summary>
        void OnExitPanel(GameObject go)
        {
            mRoot.End();
        }
    }
}
