/*
 * A quantity dialog for spending an owned currency or item. The player sets a count with ±1, ±10
 * and max buttons, and the price label follows the count. Confirm passes the count to the caller's
 * delegate only if the owned amount covers the price. Create loads the prefab, stores the confirm
 * and optional cost callbacks, then Refresh sets the cost type, texts and visible buttons; Refresh
 * relies on the buttons that InitCountModel looked up in the constructor. Confirm and close both
 * end the dialog through its UIComponent.
 */
using UnityEngine;
using SystemDelegate;
namespace Base
{
    public class BuyDialogPanel
    {
        public const string DEFAULT_PREFAB_NAME = "BuyDialogPanel";

        protected LSharpBehavior mBehavior;
        protected UIComponent mRoot;
        protected UILabel mPriceNum;
        protected UISprite mPriceIcon;
        protected UILabel mNumLab;
        protected GameObject mSub1Btn;
        protected GameObject mSub10Btn;
        protected GameObject mAdd1Btn;
        protected GameObject mAdd10Btn;
        protected GameObject mAddMaxBtn;

        /// <summary>
        /// Upper limit on the count, and the value the max button sets.
        /// </summary>
        public int MaxNum = 2000;
        /// <summary>
        /// The count starts at 1 and the base price is fixed at 1, so without a cost callback the
        /// price equals the count.
        /// </summary>
        private int mBuyItemNum = 1;
        private int mItemBasePrice = 1;

        /// <summary>
        /// Called with the chosen count on confirm; getCostCallback, when set, maps a count to the
        /// price shown.
        /// </summary>
        public IntDelegate SetBuyItemNumDele;
        public IntIntDelegate getCostCallback;

        protected UILabel content;
        protected UILabel title;
        protected UILabel confirmBuyLab;
        protected UILabel restCountLab;
        

        protected bool isShowMore_;
        private int costType;
        public BuyDialogPanel(LSharpBehavior behavior)
        {
            mBehavior = behavior;
            mRoot = mBehavior.gameObject.GetComponent<UIComponent>();
            mPriceIcon = mBehavior.GetSprite("cost_priceIcon");
            mPriceNum = mBehavior.GetLabel("cost_price_label");
            content = mBehavior.GetLabel("SnapUpDesLab");
            title = mBehavior.GetLabel("snap_up_exchange_title_lab");
            confirmBuyLab = mBehavior.GetLabel("snap_up_cost_confirm");
            restCountLab = mBehavior.GetLabel("cost_rest_count");
            GameObject btnYes = mBehavior.GetCtrl("comfirm_btn");
            GameObject btnNo = mBehavior.GetCtrl("cancle_btn");
            UIEventListener.Get(btnYes).onClick = OnClickConfirm;
            UIEventListener.Get(btnNo).onClick = OnClose;
            UIEventListener.Get(mBehavior.GetCtrl("close_zone")).onClick = OnClose;
            InitCountModel();
        }

        public static BuyDialogPanel Create(int costType, IntDelegate confirmFun, 
            string content, string title, bool isShowMore = false,IntIntDelegate getCostCallback = null)
        {
            GameObject go = AssetBundleLoad.Instance.CreateGameObject(DEFAULT_PREFAB_NAME);
            BuyDialogPanel ctrl = BaseBehavior.GetControllerObj<BuyDialogPanel>(go);
            ctrl.SetBuyItemNumDele = confirmFun;
            ctrl.getCostCallback = getCostCallback;
            ctrl.Refresh(costType, title, content, isShowMore);
            return ctrl;
        }

        private void Refresh(int costType_, string titleStr, string str, bool isShowMore)
        {
            costType = costType_;
            isShowMore_ = isShowMore;
            // The ±10 buttons stay visible only when isShowMore is set.
            if (!isShowMore_)
            {
                mSub10Btn.SetActive(false);
                mAdd10Btn.SetActive(false);
            }
            confirmBuyLab.text = LanguageManager.GetInstance().GetText("equip_select_confirm_btn_lab");
            title.text = titleStr;
            content.text = LanguageManager.GetInstance().GetText(str);
            restCountLab.text = string.Format(LanguageManager.GetInstance().GetText("knapsack_rest_count"),KnapsackManager.GetInstance().GetItemNum(costType_));
            if (mPriceIcon != null)
            {
                mPriceIcon.spriteName = costType_.ToString();
            }
            mPriceNum.text = GetPrice().ToString();
        }

        protected void OnClickConfirm(GameObject obj)
        {
            int _num = KnapsackManager.GetInstance().GetItem(costType).GetNum();
            // The check uses the price shown; e.g. count 5 with 3 owned shows the not-enough tip and
            // keeps the dialog open.
            if (GetPrice() > _num)
            {
                Currency.CreateNoEnoughCurrencyTip(costType);
                return;
            }
            if (SetBuyItemNumDele != null)
            {
                SetBuyItemNumDele(mBuyItemNum);
            }
            
             mRoot.End();
        }

        private void OnClose(GameObject go)
        {
            
            mRoot.End();
        }

        public void InitCountModel()
        {
            mNumLab = mBehavior.GetLabel("wis_select_num_label");
            mSub1Btn = mBehavior.GetCtrl("wis_sub_btn");
            mSub10Btn = mBehavior.GetCtrl("wis_sub10_btn");
            mAdd1Btn = mBehavior.GetCtrl("wis_add_btn");
            mAdd10Btn = mBehavior.GetCtrl("wis_add10_btn");
            mAddMaxBtn = mBehavior.GetCtrl("wis_add_max_btn");
            mNumLab.text = "1";
            UIEventListener.Get(mSub1Btn).onClick = OnCountNum;
            UIEventListener.Get(mSub10Btn).onClick = OnCountNum;
            UIEventListener.Get(mAdd1Btn).onClick = OnCountNum;
            UIEventListener.Get(mAdd10Btn).onClick = OnCountNum;
            UIEventListener.Get(mAddMaxBtn).onClick = OnCountNum;
        }

        /// <summary>
        /// Changes the count by the clicked button's name, then limits it: below 1 becomes 1, above
        /// MaxNum becomes MaxNum, then above the owned amount becomes the owned amount. E.g. 7
        /// owned, count 5, +10 gives 15 and then 7; with 0 owned the count ends at 0, because the
        /// owned limit comes last.
        /// </summary>
        private void OnCountNum(GameObject go)
        {
            if (go.name == "wis_add_btn")
            {
                this.mBuyItemNum ++;
            }
            else if (go.name == "wis_add10_btn")
            {
                mBuyItemNum += 10;        
            }
            else if (go.name == "wis_sub_btn")
            {
                this.mBuyItemNum --;
            }
            else if (go.name == "wis_sub10_btn")
            {
                mBuyItemNum -= 10;
            }
            else if (go.name == "wis_add_max_btn")
            {
                mBuyItemNum = MaxNum;
            }
            if (this.mBuyItemNum <= 0)
            {
                mBuyItemNum = 1;
            }
            else if (this.mBuyItemNum > MaxNum)
            {
                mBuyItemNum = MaxNum;
            }
            if (mBuyItemNum >KnapsackManager.GetInstance().GetItemNum(costType))
            {
                mBuyItemNum = KnapsackManager.GetInstance().GetItemNum(costType);
            }


            mNumLab.text = mBuyItemNum.ToString();
            mPriceNum.text = GetPrice().ToString();
        }

        /// <summary>
        /// The price shown for the count: from the callback when one is given, otherwise base price
        /// times count.
        /// </summary>
        private int GetPrice()
        {
            return getCostCallback != null ? getCostCallback(mBuyItemNum) : mItemBasePrice * mBuyItemNum;
        }
    }
}
