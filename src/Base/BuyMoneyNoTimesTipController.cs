/*
 * Shows a tip when purchases have run out and offers the VIP panel. Create loads the prefab, fills
 * the content text pair with the given times string, refreshes the VIP label and sets the title
 * from a language key. The VIP button opens the VIP detail panel and leaves this tip open, while
 * the cancel button and the background container both end it.
 */
using UnityEngine;
using SystemDelegate;
using Newtonsoft.Json;

namespace Base
{
    public class BuyMoneyNoTimesTipController
    {

        public const string DEFAULT_PREFAB_NAME = "BuyNoTimesTipDialog";

        public BJLanguageTextPair contentText_;
        public UILabel  titleLab_;
        public GameObject goVipBtn_;

        public BJLanguageTextPair goVipLabel_;
        protected LSharpBehavior behavior_;
        private Camera mCamera;
        private GameObject mExitBtn;
        private GameObject mExitBg;

        public BuyMoneyNoTimesTipController(LSharpBehavior behavior)
        {
            behavior_ = behavior;
            mCamera = UIManager.GetInstance().camera3D;
            titleLab_ = behavior_.GetLabel("tip_title_label");
            contentText_ = behavior_.GetTextPair("no_times_content_tip_lab");
            goVipBtn_ = behavior_.GetCtrl("no_times_go_vip_btn");
            UIEventListener.Get(goVipBtn_).onClick = OnToVipPanel;


            goVipLabel_ = behavior_.GetTextPair("no_times_go_vip_label");
            mExitBtn = behavior_.GetCtrl("cancle_btn");
            UIEventListener.Get(mExitBtn).onClick = OnExit;

            mExitBg = behavior_.GetCtrl("exit_no_times_panel_container");
            UIEventListener.Get(mExitBg).onClick = OnExit;
        }

        public static BuyMoneyNoTimesTipController Create(string times, string titleKey)
        {
            GameObject go = AssetBundleLoad.Instance.CreateGameObject(DEFAULT_PREFAB_NAME);
            BuyMoneyNoTimesTipController ctrl = BaseBehavior.GetControllerObj<BuyMoneyNoTimesTipController>(go);
            ctrl.RefreshDig( times, titleKey);
            return ctrl;
        }

        private void RefreshDig(string times, string titleKey)
        {
            // The title is a language key resolved here, while the times string goes to the text
            // pair as given.
            contentText_.Refresh(times,"\n"); 
            goVipLabel_.Refresh();
            titleLab_.text = LanguageManager.GetInstance().GetText(titleKey);
        }

        private void OnToVipPanel(GameObject go)
        {
            AssetBundleLoad.Instance.CreateGameObject("VipDetailPanel");
        }

        private void OnExit(GameObject go)
        {
            behavior_.gameObject.GetComponent<UIComponent>().End();
        }
    }
}
