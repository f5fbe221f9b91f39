/*
 * Builds a prize wheel from a server event payload, puts one reward icon on each slot, and spins
 * it when the player asks the server for a draw. Control runs OnBeginDraw, then SendTurnDisc, then
 * the server reply to DrawSuccesss or Faill, and DrawSuccesss starts the TurnDisc coroutine.
 * TurnDisc slows the wheel to a stop on the hit slot, flashes the lamps, grants the reward, calls
 * the parent refresh and unlocks input. A separate endless lamp coroutine, started in InitModel,
 * reads the flags mIsTurning and mIsEnd and the interval mWaitTime, which the spin path changes to
 * blank or speed up the idle patterns. The lock collider is raised when a request is sent and
 * lowered on failure, on a reply without a hit, and at the end of TurnDisc.
 */
using UnityEngine;
using System.Collections;
using SystemDelegate;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Base
{
    public class TurningDiscTypeController
    {

        /// <summary>
        /// Asset names Create picks for an 8-slot or a 12-slot wheel; no other slot count produces
        /// a wheel.
        /// </summary>
        private const string EIGHT_DISC = "turningDisc_eight";
        private const string TWELVE_DISC = "turningDisc_twelve";
        /// <summary>
        /// Prefix joined with a slot index to name the anchor each reward icon is placed under,
        /// e.g. "discReward_pos_3" for slot 3.
        /// </summary>
        public const string POS_NAME = "discReward_pos_";

        private LSharpBehavior mBehavior;
        /// <summary>
        /// The spin lasts this many seconds, and CIRCLE_COUNT full turns are added before the
        /// offset to the target slot.
        /// </summary>
        private const float TURN_TIME_MAX = 2f;
        private const int CIRCLE_COUNT = 3;
        /// <summary>
        /// Number of targets in the payload; TurnDisc divides the circle by it, so it must be
        /// nonzero before a spin.
        /// </summary>
        public int mRewardCount;
        /// <summary>
        /// Server hit ids indexed by slot; TurnDisc maps the returned hitId back to a slot index
        /// through this array.
        /// </summary>
        public int[] mHitId ;
        public int mDiscCost;
        /// <summary>
        /// Remaining free spins; any positive value lets a spin start without the diamond check.
        /// </summary>
        private int mFreeCount;
        private SystemDelegate.VoidDelegate mParentRefreshCall;
        private GameObject mTurningRewardObj;
        public GameObject mRewardItemObj;

        public GameObject mBeginBtn;
        public GameObject mLockCollider;
        private GameObject mFicker;
        public UILabel mTurnCost;
        private UILabel mTurnFree;

        /// <summary>
        /// Lamp groups are switched as whole arrays; the left and right blue arrays are indexed
        /// together, so they must stay the same length.
        /// </summary>
        private GameObject[] mSpriteYellow = new GameObject[9];
        private GameObject[] mSpritePurple = new GameObject[6];
        private GameObject[] mSpriteLeftBlue = new GameObject[6];
        private GameObject[] mSpriteRightBlue = new GameObject[6];
        /// <summary>
        /// True from the click until the wheel stops or the request fails; while it is set, the
        /// idle lamp coroutine keeps every lamp dark.
        /// </summary>
        public bool mIsTurning;

        /// <summary>
        /// Cleared during the post-spin flashing so the idle coroutine leaves the lamps to
        /// TurnDisc; set again when the flashing ends.
        /// </summary>
        public bool mIsEnd = true;
        /// <summary>
        /// Tick interval of the idle lamp coroutine: 0.6 s normally, 0.1 s while TurnDisc flashes.
        /// </summary>
        float mWaitTime = 0.6f;

        public TurningDiscTypeController(LSharpBehavior behavior)
        {
            mBehavior = behavior;
            InitModel();
        }

        /// <summary>
        /// Instantiates the prefab for count 8 or 12, parents it at a fixed offset, and fills it
        /// from the event JSON; returns null for any other count or a missing asset.
        /// </summary>
        public static TurningDiscTypeController Create(int count, GameObject parent, VoidDelegate call, JsonValue json)
        {
            GameObject go = null;
            if (count == 8)
            {
                go = AssetBundleLoad.Instance.CreateGameObject(EIGHT_DISC);
            }
            else if (count == 12)
            {
                go = AssetBundleLoad.Instance.CreateGameObject(TWELVE_DISC);
            }
            if (go == null)
            {
                return null;
            }
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(851, -526, 0);

            // Init uses the widgets InitModel looked up, so it is called on the controller
            // obtained from the new object.
            TurningDiscTypeController ctrl = BaseBehavior.GetControllerObj<TurningDiscTypeController>(go);
            ctrl.Init(call, json);
            return ctrl;
        }

        /// <summary>
        /// Looks up the wheel's widgets by name, hides the lock collider and flicker overlay, fills
        /// the lamp arrays, starts the idle lamp loop and wires the start button.
        /// </summary>
        private void InitModel()
        {
            mTurningRewardObj = mBehavior.GetCtrl("discReward");
            mRewardItemObj = mBehavior.GetCtrl("discReward_obj");
            mBeginBtn = mBehavior.GetCtrl("begin_btn");
            mTurnCost = mBehavior.GetLabel("turn_cost");
            mTurnFree = mBehavior.GetLabel("turn_free");
            mLockCollider = mBehavior.GetCtrl("lock_collider");
            // Hidden at start so the button takes clicks; SendTurnDisc raises it to block input
            // while a draw is in progress.
            mLockCollider.SetActive(false);
            mFicker = mBehavior.GetCtrl("ficker");
            mFicker.SetActive(false);

            // Indices 0-8 hold left, right, then bottom yellow lamps; every loop sets them all to
            // the same alpha, so only the count matters.
            mSpriteYellow[0] = mBehavior.GetCtrl("Left_Sprite_huang1");
            mSpriteYellow[1] = mBehavior.GetCtrl("Left_Sprite_huang2");
            mSpriteYellow[2] = mBehavior.GetCtrl("Left_Sprite_huang3");
            mSpriteYellow[3] = mBehavior.GetCtrl("Right_Sprite_huang1");
            mSpriteYellow[4] = mBehavior.GetCtrl("Right_Sprite_huang2");
            mSpriteYellow[5] = mBehavior.GetCtrl("Right_Sprite_huang3");
            mSpriteYellow[6] = mBehavior.GetCtrl("Bottom_Sprite_huang1");
            mSpriteYellow[7] = mBehavior.GetCtrl("Bottom_Sprite_huang2");
            mSpriteYellow[8] = mBehavior.GetCtrl("Bottom_Sprite_huang3");

            mSpritePurple[0] = mBehavior.GetCtrl("Left_Sprite_zi1");
            mSpritePurple[1] = mBehavior.GetCtrl("Left_Sprite_zi2");
            mSpritePurple[2] = mBehavior.GetCtrl("Left_Sprite_zi3");
            mSpritePurple[3] = mBehavior.GetCtrl("Right_Sprite_zi1");
            mSpritePurple[4] = mBehavior.GetCtrl("Right_Sprite_zi2");
            mSpritePurple[5] = mBehavior.GetCtrl("Right_Sprite_zi3");

            // Index i of the left and right blue arrays forms one pair; the idle loop lights a
            // single pair and moves it up and down.
            mSpriteLeftBlue[0] = mBehavior.GetCtrl("Left_Sprite_lan1");
            mSpriteLeftBlue[1] = mBehavior.GetCtrl("Left_Sprite_lan2");
            mSpriteLeftBlue[2] = mBehavior.GetCtrl("Left_Sprite_lan3");
            mSpriteLeftBlue[3] = mBehavior.GetCtrl("Left_Sprite_lan4");
            mSpriteLeftBlue[4] = mBehavior.GetCtrl("Left_Sprite_lan5");
            mSpriteLeftBlue[5] = mBehavior.GetCtrl("Left_Sprite_lan6");
            mSpriteRightBlue[0] = mBehavior.GetCtrl("Right_Sprite_lan1");
            mSpriteRightBlue[1] = mBehavior.GetCtrl("Right_Sprite_lan2");
            mSpriteRightBlue[2] = mBehavior.GetCtrl("Right_Sprite_lan3");
            mSpriteRightBlue[3] = mBehavior.GetCtrl("Right_Sprite_lan4");
            mSpriteRightBlue[4] = mBehavior.GetCtrl("Right_Sprite_lan5");
            mSpriteRightBlue[5] = mBehavior.GetCtrl("Right_Sprite_lan6");
            // This coroutine never ends on its own, so it runs as long as the behaviour keeps
            // running coroutines.
            mBehavior.StartCoroutine(HorceRaceLamp(0.5f));
            UIEventListener.Get(mBeginBtn).onClick = OnBeginDraw;
        }

        /// <summary>
        /// Reads eventJo for the diamond price, the free spins left and the targets array, then
        /// clones the reward template under each slot anchor and records each slot's hitId.
        /// </summary>
        private void Init(VoidDelegate call, JsonValue json)
        {
            mDiscCost = json.Get("eventJo").Get("perCostMoney").GetInt();
            mTurnFree.text = LanguageManager.GetInstance().GetText("other_active_circle_disc_free");
            mTurnCost.text = mDiscCost.ToString();
            // Free spins left are the allowed count minus the used count, e.g. fetchFreeCount 3
            // and hasFetchFreeNum 1 leave 2.
            RefreshIsFree(json.Get("eventJo").Get("fetchFreeCount").GetInt() - json.Get("eventJo").Get("hasFetchFreeNum").GetInt());
            mRewardCount = json.Get("eventJo").Get("targets").GetLength();
            mParentRefreshCall = call;
            // Slot index i is both the array position here and the angle step TurnDisc turns to.
            mHitId = new int[mRewardCount];
            for (int i = 0; i < mRewardCount; i++)
            {
                GameObject rewardPosObj = mBehavior.GetCtrl(POS_NAME + i.ToString());
                int itemId = json.Get("eventJo").Get("targets").Get(i).Get("type").GetInt();
                int itemCount = json.Get("eventJo").Get("targets").Get(i).Get("num").GetInt();
                mHitId[i] = json.Get("eventJo").Get("targets").Get(i).Get("hitId").GetInt();
                // The type is converted before it is used to build the item and to look up
                // equipment or eidolon config.
                itemId = KnapsackItem.ConvertEquipType(itemId);
                KnapsackItem item = KnapsackItem.Create(itemId, itemCount, 0);
                // The template is cloned under each anchor and then hidden after the loop, so only
                // the copies show.
                GameObject respObj = KnapsackItemController.Create(mRewardItemObj, rewardPosObj, item, false, false);
                if (GlobalConfig.GetInstance().IsEquipmentById(itemId))
                {
                    HeroEquipmentConfig equipInfo = HeroManager.GetInstance().GetEquipmentByType(itemId);
                    KnapsackItemController ctrl = BaseBehavior.GetControllerObj<KnapsackItemController>(respObj);
                    // Equipment rewards show their star count; eidolon rewards below reuse the
                    // same star display with their quality.
                    ctrl.RefreshEquipmentStar(equipInfo.GetStar(), "xx|");
                }
                else if (GlobalConfig.GetInstance().IsEidolonById(itemId))
                {
                    EidolonConfig eidolonConf = EidolonManager.GetInstance().GetEidolonConfig(itemId);
                    KnapsackItemController ctrl = BaseBehavior.GetControllerObj<KnapsackItemController>(respObj);
                    BJDebug.LogCG("info.GetStar()" + eidolonConf.GetQuality());
                    ctrl.RefreshEquipmentStar(eidolonConf.GetQuality(), "xx|");
                    // Fixed child path inside the eidolon icon; Transform.FindChild returns null
                    // when a level is missing, and the next call in the chain would then throw.
                    GameObject enterObj = respObj.transform.FindChild("EidolonIconBg(Clone)").FindChild("Sprite").FindChild("Eidolon_BattleType_Obj").gameObject;
                    enterObj.SetActive(false);
                }
            }
            mRewardItemObj.SetActive(false);
        }

        /// <summary>
        /// Stores the free count and shows the free label when it is positive, otherwise the
        /// diamond price; zero and negative counts both show the price.
        /// </summary>
        public void RefreshIsFree(int freeCount)
        {
            mFreeCount = freeCount;
            if (freeCount > 0)
            {
                mTurnCost.gameObject.SetActive(false);
                mTurnFree.gameObject.SetActive(true);
            }
            else
            {
                mTurnCost.gameObject.SetActive(true);
                mTurnFree.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Free spins take priority; with none left, the diamond balance must cover mDiscCost. E.g.
        /// 0 free spins, cost 50 and balance 40 shows the tip and sends nothing.
        /// </summary>
        public virtual void OnBeginDraw(GameObject go)
        {
            if (mFreeCount > 0 || KnapsackManager.GetInstance().GetDiamond() >= mDiscCost)
            {
                // Set before sending so the idle lamps go dark at once.
                mIsTurning = true;
                SendTurnDisc();
                PlaySound(go);
            }
            else if (KnapsackManager.GetInstance().GetDiamond() < mDiscCost)
            {
                BasicWidgetFactory.GetInstance().CreateWeakTip(LanguageManager.GetInstance().GetText("tip_not_enough_diamon"), true);
            }
        }

        /// <summary>
        /// The clicked object must carry an AudioSource; it is enabled before playing because it
        /// may be disabled in the prefab.
        /// </summary>
        public void PlaySound(GameObject go)
        {
            AudioSource ctrl = go.GetComponent<AudioSource>();
            ctrl.enabled = true;
            ctrl.Play();
        }

        /// <summary>
        /// Marks the lot-tip wait in EidolonManager, blocks input with the lock collider, plays the
        /// button animation, and sends the draw request; the reply goes to DrawSuccesss, a failure
        /// to Faill.
        /// </summary>
        public virtual void SendTurnDisc()
        {
            EidolonManager.GetInstance().SetIsWaitLotTip(true);
            mLockCollider.SetActive(true);
            mBeginBtn.GetComponent<Animation>().Play();
            SocketNetCommand command = new SocketNetCommand(23013, DrawSuccesss, Faill);
            command.AddField("holidayType", 1);
            command.AddField("eventId", 3);
            SocketManager.GetInstance().Send(command);
        }

        /// <summary>
        /// Stops the turning state so the idle lamps resume, shows the flicker overlay, unblocks
        /// input and clears the wait flag.
        /// </summary>
        public void Faill(JsonValue json)
        {
            mIsTurning = false;
            mFicker.SetActive(true);
            mLockCollider.SetActive(false); 
            EidolonManager.GetInstance().SetIsWaitLotTip(false);
        }

        /// <summary>
        /// A reply without hitId stops the turning state, unblocks input and clears the wait flag
        /// without spinning; otherwise the spin starts.
        /// </summary>
        public void DrawSuccesss(JsonValue json)
        {
            if (json.Get("hitId").IsNull())
            {
                mIsTurning = false;
                mLockCollider.SetActive(false);
                EidolonManager.GetInstance().SetIsWaitLotTip(false);
                return;
            }
            // Hidden before the spin, since a failed request may have left it visible.
            mFicker.SetActive(false);
            mBehavior.StartCoroutine(TurnDisc(json));
        }

        /// <summary>
        /// Finds the won slot, decelerates the wheel onto it, flashes the lamps for about a second,
        /// then grants the reward, refreshes the parent, grays the slot and unblocks input.
        /// </summary>
        IEnumerator TurnDisc(JsonValue json)
        {
            // If no slot matches the hitId, this stays -1 and the wheel turns one slot past three
            // full turns, e.g. 1080 + 45 = 1125 degrees on 8 slots.
            int rewardId = -1;
            for (int i = 0; i < mHitId.Length; i++)
            {
                if (mHitId[i] == json.Get("hitId").GetInt())
                {
                    rewardId = i;
                    break;
                }
            }
            float time = 0f;
            // Three full turns minus the slot offset, in integer arithmetic: 8 slots and slot 2
            // give 1080 - 90 = 990 degrees; 12 slots and slot 5 give 1080 - 150 = 930.
            float turnAngle = CIRCLE_COUNT * 360 - rewardId * 360 / mRewardCount;
            // Slowing at a constant rate from speed a*T to 0 over T covers a*T*T/2, so a =
            // 2*angle/T². For 990 degrees over 2 s, a is 495 deg/s² and the start speed is 990
            // deg/s.
            float acceleration = 2 * turnAngle / (TURN_TIME_MAX * TURN_TIME_MAX);
            // Each spin starts from the same orientation, so where it stops depends only on the
            // slot index.
            mTurningRewardObj.transform.rotation = Quaternion.Euler(0, 0, 0);
            while (true)
            {
                time += Time.deltaTime;
                // The frame that crosses TURN_TIME_MAX is not applied; speed is near zero then, so the
                // stopping point moves only slightly.
                if (time >= TURN_TIME_MAX)
                {
                    break;
                }
                // The speed a*(T - s) is taken at the frame's midpoint s = t - dt/2, so speed
                // times dt is the exact angle for that frame and the frames add up to turnAngle.
                float speed = acceleration * (2 * TURN_TIME_MAX - 2 * time + Time.deltaTime) / 2;
                mTurningRewardObj.transform.Rotate(-Vector3.forward * speed * Time.deltaTime, Space.Self);
                yield return 0;
            }

            yield return new WaitForSeconds(0.2f);
            // A faster idle tick and a cleared mIsEnd keep the idle loop from drawing over the
            // flashing below.
            mWaitTime = 0.1f;
            mIsTurning = false;
            mIsEnd = false;
            mFicker.SetActive(true);
            float fickerTime = 0f;
            bool isAlpha = true;
            bool isEnd = true;
            // Every 0.1 s the flicker and yellow lamps swap with the purple ones, and the even and
            // odd blue pairs swap; the loop stops once about a second has passed.
            while (true)
            {
                if (isAlpha)
                {
                    mFicker.GetComponent<UISprite>().alpha = 1f;
                    for (int i = 0; i < mSpriteYellow.Length; i++)
                    {
                        mSpriteYellow[i].GetComponent<UISprite>().alpha = 1f;
                    }
                    for (int i = 0; i < mSpritePurple.Length; i++)
                    {
                        mSpritePurple[i].GetComponent<UISprite>().alpha = 0f;
                    }
                    isAlpha = false;
                }
                else
                {
                    mFicker.GetComponent<UISprite>().alpha = 0f;
                    for (int i = 0; i < mSpriteYellow.Length; i++)
                    {
                        mSpriteYellow[i].GetComponent<UISprite>().alpha = 0f;
                    }
                    for (int i = 0; i < mSpritePurple.Length; i++)
                    {
                        mSpritePurple[i].GetComponent<UISprite>().alpha = 1f;
                    }
                    isAlpha = true;
                }
                if (isEnd)
                {
                    for (int i = 0; i < mSpriteLeftBlue.Length; i++)
                    {
                        if (i % 2 == 0)
                        {
                            mSpriteRightBlue[i].GetComponent<UISprite>().alpha = 1f;
                            mSpriteLeftBlue[i].GetComponent<UISprite>().alpha = 1f;
                        }
                        else
                        {
                            mSpriteRightBlue[i].GetComponent<UISprite>().alpha = 0f;
                            mSpriteLeftBlue[i].GetComponent<UISprite>().alpha = 0f;
                        }
                    }
                    isEnd = false;
                }
                else
                {
                    for (int i = 0; i < mSpriteLeftBlue.Length; i++)
                    {
                        if (i % 2 == 0)
                        {
                            mSpriteRightBlue[i].GetComponent<UISprite>().alpha = 0f;
                            mSpriteLeftBlue[i].GetComponent<UISprite>().alpha = 0f;
                        }
                        else
                        {
                            mSpriteRightBlue[i].GetComponent<UISprite>().alpha = 1f;
                            mSpriteLeftBlue[i].GetComponent<UISprite>().alpha = 1f;
                        }
                    }
                    isEnd = true;
                }
                yield return new WaitForSeconds(0.1f);
                fickerTime += 0.1f;
                if (fickerTime > 1f)
                {
                    mIsEnd = true;
                    mWaitTime = 0.6f;
                    break;
                }
            }
            mFicker.SetActive(false);
            // The reward is granted only after the animation, and the parent is refreshed after
            // that so it shows the new currency.
            RewardManager.GetInstance().ProcessCurrency(json, true, false);
            if (mParentRefreshCall != null)
            {
                mParentRefreshCall();
            }
            yield return new WaitForSeconds(0.5f);
            RefreshIconGray(rewardId);
            mLockCollider.SetActive(false);
            // Waits one frame before clearing the lot-tip wait flag.
            yield return 0;
            EidolonManager.GetInstance().SetIsWaitLotTip(false);      
        }

        /// <summary>
        /// Virtual no-op called with the won slot index after each spin.
        /// </summary>
        public virtual void RefreshIconGray(int rewardId_)
        {
            
        }

        /// <summary>
        /// Endless idle lamp loop: while the wheel turns, all lamps stay dark; when idle and mIsEnd
        /// is set, yellow and purple swap each tick and one blue pair bounces 0,1,…,5,4,…,0,1,
        /// touching each end once.
        /// </summary>
        IEnumerator HorceRaceLamp(float time)
        {
            float fickerTime = 0f;
            int showBlue = 0;
            bool isAlpha = true;
            bool upOrDown = true;
            while (true)
            {
                if (mIsTurning)
                {
                    for (int i = 0; i < mSpriteYellow.Length; i++)
                    {
                        mSpriteYellow[i].GetComponent<UISprite>().alpha = 0f;
                    }
                    for (int i = 0; i < mSpritePurple.Length; i++)
                    {
                        mSpritePurple[i].GetComponent<UISprite>().alpha = 0f;
                    }
                    for (int i = 0; i < mSpriteLeftBlue.Length; i++)
                    {
                        mSpriteRightBlue[i].GetComponent<UISprite>().alpha = 0f;
                        mSpriteLeftBlue[i].GetComponent<UISprite>().alpha = 0f;
                    }
                }
                else if (!mIsTurning)
                {
                    if (mIsEnd)
                    {
                        if (isAlpha)
                        {
                            for (int i = 0; i < mSpriteYellow.Length; i++)
                            {
                                mSpriteYellow[i].GetComponent<UISprite>().alpha = 1f;
                            }
                            for (int i = 0; i < mSpritePurple.Length; i++)
                            {
                                mSpritePurple[i].GetComponent<UISprite>().alpha = 0f;
                            }
                            isAlpha = false;
                        }
                        else
                        {
                            for (int i = 0; i < mSpriteYellow.Length; i++)
                            {
                                mSpriteYellow[i].GetComponent<UISprite>().alpha = 0f;
                            }
                            for (int i = 0; i < mSpritePurple.Length; i++)
                            {
                                mSpritePurple[i].GetComponent<UISprite>().alpha = 1f;
                            }
                            isAlpha = true;
                        }

                        for (int i = 0; i < mSpriteLeftBlue.Length; i++)
                        {
                            if (i == showBlue)
                            {
                                mSpriteRightBlue[i].GetComponent<UISprite>().alpha = 1f;
                                mSpriteLeftBlue[i].GetComponent<UISprite>().alpha = 1f;
                            }
                            else
                            {
                                mSpriteRightBlue[i].GetComponent<UISprite>().alpha = 0f;
                                mSpriteLeftBlue[i].GetComponent<UISprite>().alpha = 0f;
                            }
                        }
                        if (upOrDown)
                        {
                            showBlue++;
                        }
                        if (!upOrDown)
                        {
                            showBlue--;
                        }
                        if (showBlue >= mSpriteLeftBlue.Length - 1)
                        {
                            upOrDown = false;
                        }
                        if (showBlue <= 0)
                        {
                            upOrDown = true;
                        }
                    }
                }
                // mWaitTime is read again on every tick, so a change from TurnDisc applies after
                // the current wait.
                yield return new WaitForSeconds(mWaitTime);
            }
        }
    }
}
