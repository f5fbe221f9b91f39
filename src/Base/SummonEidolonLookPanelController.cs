/*
 * Runs the summon preview panel. Create loads the prefab, and the constructor finds the controls
 * and wires both exit targets. Init then builds one tab per SummonLookType in the order of the tab
 * children, selects the default tab and fills the scroll view. Switching tabs clears the scroll
 * view and rebuilds it through RefreshLookObj. That method takes the first summon of the chosen
 * type and stacks one section per star rating from 4 down to 1. Closing ends the UIComponent and
 * then reports true to the callback.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using AssetBundles;

namespace Base
{
    public class SummonEidolonLookPanelController
    {
        private const string PANEL_NAME = "SummonEidolonLookPanel";

        //商店tab名称
        private const string SUMMON_EIDLON_LOOK_TAB_NAME = "summon_eidolon_look_tab_name_";
        private SummonLookType mSummonLookType;

        private LSharpBehavior mBehavior;
        private GameObject mExitBg;
        private GameObject mExitBtn;
        private UILabel mTitleLab;

        private GameObject mTabParent;
        private Dictionary<SummonLookType, CommonTabControl> mStoreTabsContr;

        private GameObject mLookParent;
        private GameObject mLookItem;

        private List<Summon> mSummonList;

        private SystemDelegate.BoolDelegate callBack_;

        public SummonEidolonLookPanelController(LSharpBehavior behavior)
        {
            mBehavior = behavior;
            InitModel();
        }

        public static SummonEidolonLookPanelController Create()
        {
            GameObject box = AssetBundleLoad.Instance.CreateGameObject(PANEL_NAME);
            SummonEidolonLookPanelController controller = box.GetControllerObj<SummonEidolonLookPanelController>();
            controller.Init();
            return controller;
        }

        public void SetCallBack(SystemDelegate.BoolDelegate callBack)
        {
            callBack_ = callBack;
        }

        void InitModel()
        {
            mExitBg = mBehavior.GetCtrl("exit_widght");
            UIEventListener.Get(mExitBg).onClick = OnExit;
            mExitBtn = mBehavior.GetCtrl("exit_btn");
            UIEventListener.Get(mExitBtn).onClick = OnExit;
            mTitleLab = mBehavior.GetLabel("title_lab");
            mTitleLab.text = LanguageManager.GetInstance().GetText("summon_eidolon_look_title");
            mTabParent = mBehavior.GetCtrl("tab_widght");
            mLookParent = mBehavior.GetCtrl("scroll_view_panel");
            mLookItem = mBehavior.GetCtrl("eidolon_look_class");
        }

        void Init()
        {
            // The default tab is extreme when that pool is enabled, otherwise diamond.
            mSummonLookType = GlobalConfig.GetInstance().summonExtreceIsShow ? SummonLookType.extreme : SummonLookType.diamond;

            mSummonList = SummonManager.GetInstance().GetSummonInfoes();

            mStoreTabsContr = new Dictionary<SummonLookType, CommonTabControl>(new FastEnumIntEqualityComparer<SummonLookType>());
            for (int i = 0; i < mTabParent.transform.childCount; i++)
            {
                GameObject tabObj = mTabParent.transform.GetChild(i).gameObject;
                CommonTabControl controller = tabObj.GetControllerObj<CommonTabControl>();
                // Child i maps to enum value i + 1, so the tab order in the prefab must match the
                // enum numbering.
                mStoreTabsContr[(SummonLookType)(i + 1)] = controller;
            }
            mStoreTabsContr[SummonLookType.extreme].GetGameObject().SetActive(GlobalConfig.GetInstance().summonExtreceIsShow);
            // Repositions the grid so the remaining tabs close the gap when extreme is hidden.
            mTabParent.GetComponent<UIGrid>().repositionNow = true;
            foreach (var kv in mStoreTabsContr)
            {
                string name = SUMMON_EIDLON_LOOK_TAB_NAME + kv.Key;
                // The tab id is the numeric enum value as a string; OnClickTab parses it back.
                CommonTabControlInfo info = new CommonTabControlInfo(name, (int)kv.Key + "", true);
                kv.Value.Init(info, OnClickTab);
            }

            // Start runs before Set(true) so the toggle is initialized before it is switched on.
            mStoreTabsContr[mSummonLookType].GetToggle().Start();
            mStoreTabsContr[mSummonLookType].GetToggle().Set(true);

            RefreshLookObj(mSummonLookType);
        }

        //选择里面的分页，先确定好类别，在根据类别刷新UITable中的对象
        void OnClickTab(string tabId)
        {
            SummonLookType type = (SummonLookType)int.Parse(tabId);
            // Clicking the current tab does nothing, so its content is not rebuilt.
            if (mSummonLookType == type)
                return;
            mSummonLookType = type;
            mLookParent.ClearChild();
            RefreshLookObj(mSummonLookType);

            UIScrollView lookView = mLookParent.GetComponent<UIScrollView>();
            lookView.ResetPosition();
        }

        void RefreshLookObj(SummonLookType typeObj)
        {
            foreach (var summon in mSummonList)
            {
                if (summon.GetSummonConfig().GetSummonType() != (int)typeObj)
                {
                    continue;
                }

                JsonValue lookJson = summon.GetSummonConfig().GetEidlonListJson();//主要外观
                JsonValue lookExtendJson = summon.GetSummonConfig().GetEidolonJsonArray2();//拓展外观
                // The config stores the lists as JSON strings; parsing gives objects keyed "1" to
                // "4".
                lookJson = JsonUtility.ToObjectFromJS(lookJson.GetString());//json展开
                lookExtendJson = JsonUtility.ToObjectFromJS(lookExtendJson.GetString());

                int y = 0;
                int extraHeight = 0;
                bool hasExtraHeight = false;

                // Going from j = 3 down to 0 reads keys "4" to "1", so the highest star is placed
                // first.
                for (int j = 3; j >= 0; j--)//3,2,1,0  从4开始外观索引减1
                {
                    string index = (j + 1).ToString();
                    JsonValue json = lookJson.Get(index);
                    JsonValue extendJson = (lookExtendJson != null) ? lookExtendJson.Get(index) : null;
                    // An empty list, or one starting with 0, skips that star without advancing y,
                    // so no gap is left.
                    if (json.GetLength() == 0)
                    {
                        continue;
                    }

                    if (json.Get(0).GetInt() == 0)
                    {
                        continue;
                    }

                    // Extend mode applies only to the star-4 section, and only when the limit is
                    // not -1.
                    bool isExtendMode = summon.GetSummonConfig().GetExtendLevelLimit()!=-1 && j == 3;
                    SummonEidolonLookItem item = SummonEidolonLookItem.Create(mLookParent, mLookItem, int.Parse(index), json, isExtendMode, extendJson, summon.GetSummonConfig().GetExtendLevelLimit());
                    if (hasExtraHeight)
                    {
                        // Once a section has more than 8 ids, later sections subtract extraHeight.
                        // Example: 17 ids give 17 / 8 × 175 − 85 = 265, so the next section at y =
                        // 1 sits at 313 − 300 − 265 = −252.
                        item.SetPosition(313 - 300 * y - extraHeight);
                    }
                    else
                    {
                        // j == 3 occurs only when y = 0, so a star-4 section sits at 313 + 150 =
                        // 463; a later section at y = 1 sits at 13.
                        item.SetPosition(313 - 300 * y - (j == 3 ? -150 : 0));
                        
                    }

                    if (json.GetLength() / 8 * 175 > 0 && json.GetLength() > 8)
                    {
                        extraHeight = (json.GetLength() / 8 * 175) - 85;
                        hasExtraHeight = true;
                    }
                    y++;
                }
                // Only the first summon of the chosen type is shown.
                break;
            }

            UIScrollView lookView = mLookParent.GetComponent<UIScrollView>();
            lookView.UpdatePosition();

            if (typeObj == SummonLookType.diamond)
            {
                // The diamond tab's scroll view is sprung to (0, −192, 0).
                SpringPanel panel = mLookParent.AddComponentIfNull<SpringPanel>();//单抽外观需要调整，因为才两条
                panel.target = new Vector3(0, -192, 0);
                panel.enabled = true;
            }
        }

        //关闭
        void OnExit(GameObject go)
        {
            // The panel is ended before the callback, which always receives true.
            mBehavior.GetComponent<UIComponent>().End();
            if (callBack_ != null)
            {
                callBack_(true);
            }
        }

    }
}
