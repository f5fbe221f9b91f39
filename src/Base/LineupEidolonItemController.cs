/*
 * Drives one slot of the lineup screen, which shows either a companion creature or an empty
 * placeholder. Create clones the prefab under the parent and subscribes SetTip to two notification
 * events, then calls Init. Init stores the creature info (null means the slot is empty), wires the
 * click handler and sets the alert and up markers. The stars and icon are drawn later by a
 * coroutine. OnDestroy removes the event listeners, and a click either passes the creature id to
 * the lineup panel or opens the collection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Base
{
    public class LineupEidolonItemController : MonoBehaviour
    {
        EidolonInfo info_;
        HeroInfo infoHero_;
        public LineupPanelController lineupC_;
        public GameObject eidolonIconParent_;
        public GameObject tipIcon;
        public UILabel eidolonLevel_;
        public UILabel starItem_;

        public GameObject mUpObj;

        public GameObject iconBg;
        public GameObject selected;

        static public LineupEidolonItemController Create(GameObject parent, GameObject preItem, int id, LineupPanelController lineupC)
        {
            GameObject go = NGUITools.AddChild(parent, preItem);
            go.SetActive(true);
            LineupEidolonItemController controller = go.GetComponent<LineupEidolonItemController>();
            EidolonInfo info = EidolonManager.GetInstance().GetEidolonInfoMapByEidolonID(id);
            // The same SetTip handler serves both events; OnDestroy removes both so a destroyed
            // slot no longer receives them.
            EventNotificationCenter.GetInstance().AddListener<int, bool>("eidolon_is_can_promote", controller.SetTip);
            EventNotificationCenter.GetInstance().AddListener<int, bool>("equip_tip", controller.SetTip);
            if (info != null)
            {
                controller.Init(info, lineupC);
            }
            else
            {
                controller.Init(null, lineupC);
            }
            return controller;
        }

        public void Init(EidolonInfo info, LineupPanelController lineupC)
        {
            info_ = info;
            lineupC_ = lineupC;
            tipIcon.SetActive(false);
            // Assigning onClick rather than adding to it replaces any earlier handler, so calling
            // Init again does not stack click callbacks.
            UIEventListener.Get(gameObject).onClick = OnThisItem;
            mUpObj.SetActive(false);
            if (info != null)
            {
                // Passing this creature's own id gets SetTip past its id check, so the alert icon
                // shows the current state right away.
                SetTip(info_.GetEidolonID(), true);
                mUpObj.SetActive(EmbattleManager.GetInstance().GetEmbattleInfo().GetAttackTeamsByAttackId(info.GetEidolonID()));
            }
            else
            {
                // An empty slot clears its toggle and hides the selection highlight, so it never
                // looks selected.
                gameObject.GetComponent<UIToggle>().value = false;
                if (selected)
                {
                    selected.SetActive(false);
                }
                // When info_ is null, SetTip ignores its arguments, so any id would do here.
                SetTip(0, true);
            }
            StartCoroutine(InitItem());
        }
        public void OnDestroy()
        {
            EventNotificationCenter.GetInstance().RemoveListener<int, bool>("eidolon_is_can_promote", SetTip);
            EventNotificationCenter.GetInstance().RemoveListener<int, bool>("equip_tip", SetTip);
        }

        /// <summary>
        /// A filled slot ignores events for other ids and shows the alert if the creature can be
        /// promoted or has an equipment tip. An empty slot reacts to every event by showing the
        /// alert when a free creature exists, and it hides the icon background.
        /// </summary>
        private void SetTip(int id, bool isTip)
        {
            if (info_ != null)
            {
                if (id == info_.GetEidolonID())
                {
                    tipIcon.SetActive(EidolonTipManager.GetInstance().GetIsCanPromoteById(info_.GetEidolonID()) || EidolonTipManager.GetInstance().GetEquipTipById(info_.GetEidolonID()));
                }
            }
            else
            {
                tipIcon.SetActive(EmbattleManager.GetInstance().HasFreeEidolon);
                if (iconBg)
                {
                    iconBg.SetActive(false);
                }
            }
        }

        private void OnThisItem(GameObject go)
        {
            if (info_ != null)
            {
                lineupC_.RefreshId(info_.GetEidolonID());
            }
            else
            {
                // isResume is cleared before the collection opens with an argument of 0.
                lineupC_.isResume = false;
                EidolonHandBookController.Create(0);
            }
        }

        /// <summary>
        /// iconId and runeLv cache what was last drawn, so the icon is rebuilt only when either
        /// changes. For example, after id 12 with rune level 3, a repeat of 12/3 skips Refresh, but
        /// 12/4 redraws.
        /// </summary>
        int iconId;
        int runeLv;
        private IEnumerator InitItem()
        {
            // Waiting two frames puts the view updates after the current frame's setup.
            yield return 0;
            yield return 0;
            if (info_ != null)
            {
                starItem_.text = string.Empty;
                EidolonConfig config = EidolonManager.GetInstance().GetEidolonConfig(info_.GetEidolonID());
                starItem_.text = BJUtility.CreateQualityStarMini(info_.GetStar());
                if (iconBg)
                {
                    iconBg.SetActive(true);
                }
                KnapsackIconView view = eidolonIconParent_.GetComponent<KnapsackIconView>();
                Transform quality = view.icon_.transform.Find("eidolon_list_item_quality_sprite");
                if (quality)
                {
                    quality.gameObject.SetActive(true);
                }
                if(iconId != info_.GetEidolonID()|| runeLv != info_.GetRuneLv())
                {
                    iconId = info_.GetEidolonID();
                    runeLv = info_.GetRuneLv();
                    view.Refresh(info_.GetEidolonID(),runeLv, false);
                }
                
                NatureType natureType = (NatureType)config.GetNature();
            }
            else
            {
                eidolonLevel_.gameObject.SetActive(false);
                KnapsackIconView view = eidolonIconParent_.GetComponent<KnapsackIconView>();
                // Resetting the cache to 0 means a later filled state always differs from it and
                // redraws.
                iconId = 0;
                runeLv = 0;
                view.Refresh(0,0, true);
                starItem_.text = string.Empty;
            }
        }

        /// <summary>
        /// An empty slot reports 0.
        /// </summary>
        public int GetEidolonId() 
        {
            if (info_ !=null) 
            {
                return info_.GetEidolonID();
            }
            return 0;
        }
    }
}
