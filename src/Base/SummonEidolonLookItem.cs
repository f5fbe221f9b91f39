/*
 * Builds one star-rating section of the preview: a title coloured by quality and a grid of icon
 * cells, one SummonEidolonLookItemController per id. Create clones the section template and gets
 * this controller from the clone; Init then records the height, sets the title and fills the
 * grids, in that order. In extend mode the extension ids go into a second grid under their own
 * labels. Otherwise they are merged into the first grid without repeats, tracked in mShownIds,
 * which is cleared at the end so the next refresh starts empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Base
{
    public class SummonEidolonLookItem
    {
        private LSharpBehavior mBehavior;
        private int mHeight;
        private int mEidolonCount;

        private UILabel mStarLab;
        private UILabel mE1Lab;
        private UILabel mE2Lab;

        private UILabel mE21Lab;
        private UILabel mE22Lab;

        private GameObject mEidolonLookParent;
        private GameObject mEidolonLookParent2;
        private GameObject mEidolonLookItem;
        private GameObject mClassEidolonItemOut;
        private GameObject mClassEidolonIcon;

        /// <summary>
        /// Ids already placed in the first grid during one RefreshEidolonLook call. Used to skip
        /// repeated extension ids.
        /// </summary>
        private List<int> mShownIds = new List<int>();
        /// <summary>
        /// Reached through GetControllerObj on the cloned section; it looks up the named child
        /// controls of that clone.
        /// </summary>
        public SummonEidolonLookItem(LSharpBehavior behavior)
        {
            mBehavior = behavior;
            mStarLab = mBehavior.GetLabel("class_title");
            mE1Lab = mBehavior.GetLabel("enxtendModeLabel1");
            mE2Lab = mBehavior.GetLabel("enxtendModeLabel2");
            mE21Lab = mBehavior.GetLabel("enxtendModeLabel2_1");
            mE22Lab = mBehavior.GetLabel("enxtendModeLabel2_2");
            mEidolonLookParent = mBehavior.GetCtrl("class_eidolon_parent");
            mEidolonLookParent2 = mBehavior.GetCtrl("class_eidolon_parent2");
            mEidolonLookItem = mBehavior.GetCtrl("class_eidolon_item");
            mClassEidolonItemOut = mBehavior.GetCtrl("class_eidolon_item_out");
            mClassEidolonIcon = mBehavior.GetCtrl("class_eidolon_icon");
        }

        //创建艾多洛恩外观单元
        public static SummonEidolonLookItem Create(GameObject parentObj, GameObject itemObj, int quality, JsonValue eidolonJsonArray, bool isExtendMode = false, JsonValue extendJson = null, int limitLevel = 0)
        {
            // AddChild places a copy of the template under the parent; the copy is activated
            // because the template may be inactive.
            GameObject box = NGUITools.AddChild(parentObj, itemObj);
            box.SetActive(true);

            SummonEidolonLookItem controller = box.GetControllerObj<SummonEidolonLookItem>();
            controller.Init(quality, eidolonJsonArray, isExtendMode, extendJson, limitLevel);
            return controller;
        }

        void Init(int quality, JsonValue eidolonJsonArray, bool isExtendMode = false, JsonValue extendJson = null, int limit = 0)
        {
            // Only the main list's length feeds the height; extension ids are not counted.
            mEidolonCount = eidolonJsonArray.GetLength();
            CalculateLookItemHeight();
            RefreshStarStr(quality);
            RefreshEidolonLook(eidolonJsonArray, isExtendMode, extendJson, limit);
        }

        void RefreshStarStr(int quality)
        {
            // The text key is built from the quality, so quality 4 reads "4_look_title".
            mStarLab.text = LanguageManager.GetInstance().GetText(quality + "_look_title");
            mStarLab.color = GlobalConfig.GetInstance().GetEidolonQualityColor(quality);
        }
        void RefreshEidolonLook(JsonValue eidolonJsonArray, bool isExtendMode = false, JsonValue extendJson = null, int limit = 0)
        {
            for (int i = 0; i < eidolonJsonArray.GetLength(); i++)
            {
                // Every main id gets an icon, repeats within the main list included, and is
                // recorded in mShownIds.
                SummonEidolonLookItemController.Create(mEidolonLookParent, mClassEidolonIcon, eidolonJsonArray.Get(i).GetInt());
                mShownIds.Add(eidolonJsonArray.Get(i).GetInt());
            }
            // With no extension list, only the main ids are shown.
            if (extendJson != null)
            {
                for (int i = 0; i < extendJson.GetLength(); i++)
                {
                    //isExtendMode包含其他展示,包括精英和其他
                    if (isExtendMode)
                    {
                        // In extend mode every extension id goes to the second grid, repeats
                        // included.
                        SummonEidolonLookItemController.Create(mEidolonLookParent2, mClassEidolonIcon, extendJson.Get(i).GetInt());
                    }
                    else
                    {
                        //精英不展示
                        if (!mShownIds.Contains(extendJson.Get(i).GetInt()))
                        {
                            SummonEidolonLookItemController.Create(mEidolonLookParent, mClassEidolonIcon, extendJson.Get(i).GetInt());
                            mShownIds.Add(extendJson.Get(i).GetInt());
                        }
                    }
                }
            }
            if (isExtendMode)
            {
                mE1Lab.gameObject.SetActive(true);
                mE1Lab.text = LanguageManager.GetInstance().GetText("summon_10_coin_title") + " I";
                mE21Lab.gameObject.SetActive(true);
                // The limit is formatted into the localized text and wrapped in parentheses.
                mE21Lab.text = "(" + string.Format(LanguageManager.GetInstance().GetText("hero_promote_notEnough"), limit) + ")";
                mE22Lab.gameObject.SetActive(true);
                mE22Lab.text = LanguageManager.GetInstance().GetText("enxtendModeLabel2_2");
                mE2Lab.gameObject.SetActive(true);
                mE2Lab.text = LanguageManager.GetInstance().GetText("summon_10_coin_title") + " II";
                mEidolonLookParent2.SetActive(true);
                // Fixed positions place the first grid above the second, 131 units apart.
                mEidolonLookParent.transform.localPosition = new Vector3(-317.0f, -174.0f, 0.0f);
                mEidolonLookParent2.transform.localPosition = new Vector3(-317.0f, -305.0f, 0.0f);
            }
            else
            {
                // Outside extend mode, both row labels and the second grid are hidden.
                mE1Lab.gameObject.SetActive(false);
                mE21Lab.gameObject.SetActive(false);
                mE22Lab.gameObject.SetActive(false);
                mE2Lab.gameObject.SetActive(false);
                mEidolonLookParent2.SetActive(false);
            }
            // Clearing here keeps one refresh's ids from suppressing icons in the next.
            mShownIds.Clear();
        }

        void CalculateLookItemHeight()
        {
            UIGrid grid = mEidolonLookParent.GetComponent<UIGrid>();
            // Integer division counts only full rows, and two rows are added for the title and
            // label. Example: 10 ids with maxPerLine 8 give 1 + 2 = 3 rows, so 3 × cellHeight.
            int line = mEidolonCount / grid.maxPerLine;
            float cellHeight = grid.cellHeight;

            line += 2;//title和lab
            mHeight = (int)(line * cellHeight);
        }

        public void SetPosition(int height)
        {
            // Only y is replaced; x and z are truncated to whole numbers.
            int x = (int)mBehavior.gameObject.transform.localPosition.x;
            int z = (int)mBehavior.gameObject.transform.localPosition.z;
            mBehavior.gameObject.transform.localPosition = new Vector3(x, height, z);
        }

        public int GetLookItemHeight()
        {
            // Returns the value computed during Init.
            return mHeight;
        }
    }

}
