/*
 * Shows the friend-chat hint and replays its animation every six seconds while it is meant to be
 * visible. Awake takes the first visibility from FriendChatDataManager; later changes arrive as
 * "friend_chat_tip" events. The object deactivates itself when there is nothing to show, which
 * also stops the loop, and OnEnable starts the loop again on reactivation.
 */
using System.Collections;
using UnityEngine;

namespace Base
{
    public class FriendTipCtr : MonoBehaviour
    {
        public GameObject mWeakTipPanel;

        protected float mTime;

        private bool isShow;

        private bool isLooping;

        public void Awake()
        {
            isShow = FriendChatDataManager.GetInstance().BasePanelIsNeedRed();
            EventNotificationCenter.GetInstance().AddListener<bool>("friend_chat_tip", FriendTip);
            if (isShow && gameObject.activeInHierarchy)
            {
                StartCoroutine(InfoContentAnim());
            }
        }

        void FriendTip(bool isShowTip)
        {
            // isShow is set before SetActive(true), so the OnEnable that activation triggers
            // already sees the new value and starts the loop.
            isShow = isShowTip;
            if (isShowTip)
            {
                if (!gameObject.activeSelf)
                    gameObject.SetActive(isShowTip);
                if (!mWeakTipPanel.GetComponent<Animation>().isPlaying && gameObject.activeInHierarchy)
                {
                    StartCoroutine(InfoContentAnim());
                }
            }
            else
            {
                gameObject.SetActive(isShowTip);
            }
        }

        public void OnEnable()
        {
            BJDebug.Log("enable now");
            if (isShow)
            {
                StartCoroutine(InfoContentAnim());
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        public void OnDisable()
        {
            // Deactivation stops the loop.
            isLooping = false;
        }

        public void OnDestroy()
        {
            EventNotificationCenter.GetInstance().RemoveListener<bool>("friend_chat_tip", FriendTip);
        }

        IEnumerator InfoContentAnim()
        {
            // Keeps a second loop from starting while one is running.
            if (isLooping)
                yield break;
            isLooping = true;
            while (true)
            {
                Animation anim = mWeakTipPanel.GetComponent<Animation>();
                anim.Play();
                yield return new WaitForSeconds(6.0f);
            }
        }
    }
}
