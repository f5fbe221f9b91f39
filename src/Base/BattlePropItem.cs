/*
 * One battle prop row of a prop list: the prop's name and its value (a rate as a percentage).
 * Create clones the row template under the parent and activates it.
 */
using UnityEngine;

namespace Base
{
    public class BattlePropItem
    {
        private LSharpBehavior mBehavior;
        private UILabel mPropName;
        private UILabel mPropValue;

        public BattlePropItem(LSharpBehavior behavior)
        {
            mBehavior = behavior;
            mPropName = mBehavior.GetLabel("PropName");
            mPropValue = mBehavior.GetLabel("PropValue");
        }

        public static BattlePropItem Create(GameObject tpl, GameObject parent)
        {
            GameObject obj = NGUITools.AddChild(parent, tpl);
            obj.SetActive(true);
            return obj.GetControllerObj<BattlePropItem>();
        }

        public GameObject GetGameObject()
        {
            return mBehavior.gameObject;
        }

        public void Refresh(string key, string value)
        {
            mPropName.text = BattleProp.GetPropName(key);
            mPropValue.text = BattleExtraProp.JudgeRate(value, key);
        }
    }
}
