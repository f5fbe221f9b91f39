/*
 * The wedding ring panel (MarriageRingPanel): a ring-point row (RingPointItemCtr) for each ring-point
 * type of the config, the ring points left to spend, which the rows spend, a button that shows the
 * property view (ShowPropCtr) and its close button.
 */
using UnityEngine;

namespace Base
{
    public class MarriageRingPanelCtr
    {
        private LSharpBehavior mBehavior;
        private UILabel mRemainPointLab;

        public MarriageRingPanelCtr(LSharpBehavior behavior)
        {
            mBehavior = behavior;
            mRemainPointLab = mBehavior.GetLabel("RemainPointLab");
            UIEventListener.Get(mBehavior.GetCtrl("CloseBtn")).onClick = OnClose;
            UIEventListener.Get(mBehavior.GetCtrl("ShowPropBtn")).onClick = OnShowProp;
            UIGrid grid = mBehavior.GetGrid("RingPointGrid");
            foreach (int type in MarriageManager.GetInstance().GetRingPointTypes())
            {
                GameObject row = NGUITools.AddChild(grid.gameObject, mBehavior.GetCtrl("RingPointItem"));
                row.SetActive(true);
                BaseBehavior.GetControllerObj<RingPointItemCtr>(row).Init(type, this);
            }
            grid.Reposition();
            RefrehRemainPoint();
        }

        public void RefrehRemainPoint()
        {
            mRemainPointLab.text = string.Format(LanguageManager.GetInstance().GetText("ring_remain_point"),
                MarriageManager.GetInstance().mRemainPoint);
        }

        public void OnClose(GameObject go)
        {
            mBehavior.GetComponent<UIComponent>().End();
        }

        /// <summary>
        /// Shows the property view at full size (its close shrinks it to nothing) with the ring's and
        /// the points' properties as they are now.
        /// </summary>
        private void OnShowProp(GameObject go)
        {
            GameObject view = mBehavior.GetCtrl("ShowPropPanel");
            view.transform.localScale = Vector3.one;
            view.SetActive(true);
            BaseBehavior.GetControllerObj<ShowPropCtr>(view).Refresh();
        }
    }
}
