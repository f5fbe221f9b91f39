/*
 * Shows one summonable id as an icon cell. Create clones the icon template under a grid, activates
 * it and gets this controller. The controller fills the KnapsackIconView with that id and a count
 * of 1, and hooks a click that opens the detail panel.
 */
using System.IO;
using UnityEngine;
using AssetBundles;

namespace Base
{
    public class SummonEidolonLookItemController
    {
        private const string START_DISC_KEY = "eidolon_info_get_star_label";
        private LSharpBehavior mBehavior;
        private int mHeight;
        private int mEidolonCount;
        private GameObject mClassEidolonItem;
        private GameObject mClassEidolonItemOut;
        private GameObject mEidolonBg;
        public SummonEidolonLookItemController(LSharpBehavior behavior)
        {
            mBehavior = behavior;
            mClassEidolonItem = mBehavior.GetCtrl("class_eidolon_item");
            mClassEidolonItemOut = mBehavior.GetCtrl("class_eidolon_item_out");
            mEidolonBg = mBehavior.GetCtrl("eidolon_bg");
        }

        public static SummonEidolonLookItemController Create(GameObject parentObj, GameObject itemObj, int id)
        {
            GameObject box = NGUITools.AddChild(parentObj, itemObj);
            box.SetActive(true);
            SummonEidolonLookItemController controller = box.GetControllerObj<SummonEidolonLookItemController>();
            controller.Init(id);
            return controller;
        }

        void Init(int id)
        {
            RefreshStar(id);
        }

        void RefreshStar(int id)
        {
            KnapsackIconView iconView = mClassEidolonItem.GetComponent<KnapsackIconView>();
            iconView.Refresh(id, 1, false);
            // The click handler captures the id and looks up the config only when clicked, passing
            // whatever the lookup returns to the detail panel.
            UIEventListener.Get(iconView.icon_.gameObject).onClick = delegate(GameObject go)
            {
                EidolonConfig config = EidolonManager.GetInstance().GetEidolonConfig(id);
                PropDetailPanelController.Create(config);
            };
        }
    }
}
