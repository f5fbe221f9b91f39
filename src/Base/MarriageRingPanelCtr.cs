/*
 * The wedding ring panel (MarriageRingPanel): the ring points left to spend, which its ring-point rows
 * (RingPointItemCtr) spend, and its close button.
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
    }
}
