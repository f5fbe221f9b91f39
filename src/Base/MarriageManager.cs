/*
 * Drives the marriage feature's panels. RedPacketCtr checks a money gift amount and sends it to
 * the server, keeps MarriageManager's weekly gift counter in step, and fetches the received-gift
 * log that RedPacketLogsCtr lists. RedPacketEffetCtr plays a two-stage opening effect and credits
 * the currency when it ends. RingPointItemCtr shows one ring attribute row and spends a shared
 * remaining point to raise its level, then asks its MarriageRingPanelCtr to refresh the count.
 * ShowPropCtr lists ring-level and point attributes in two grids, reusing row objects, and
 * ShowPropItemNext fills one now/next value row; every controller finds its widgets by name
 * through its LSharpBehavior.
 */
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

namespace Base {
    /// <summary>
    /// Controller for the gift panel; every widget named in the constructor must exist, because
    /// each one is dereferenced right away.
    /// </summary>
    public class RedPacketCtr {
        private const string PATH = "RedPacketPanel";
        private LSharpBehavior mBehavoir;
        private UIComponent mRoot;
        private GameObject mCloseBtn;
        private GameObject mSendBtn;
        private UILabel mShowLog;
        private UILabel mInfoTitle;
        private UILabel mInfoContent;
        private UILabel mInputLab;
        private UILabel mSendBtnLab;
        private UILabel mInfoDetailLab;
        private UIInput mInput;
        private string mLogPath = string.Empty;
        /// <summary>
        /// Entries from the latest log request; replaced with a new list at the start of each
        /// request.
        /// </summary>
        private List<RedPacketLog> mlogs = new List<RedPacketLog>();
        /// <summary>
        /// Upper bound for a single gift, read from the VIP score when the panel opens and checked
        /// in OnSend.
        /// </summary>
        private int weekMaxNum_;
        private int alreadySend_;
        /// <summary>
        /// Amount of the last gift sent, kept so OnSendSuccess can add it to the weekly counter.
        /// </summary>
        private int moneyNum;
        /// <summary>
        /// Sent as lastLogTime with each log request: the time of the last entry kept from the
        /// previous reply, so the server goes on from there.
        /// </summary>
        private long mLastTime;
        /// <summary>
        /// Looks up the widgets and fills the label texts, and only then wires the click handlers,
        /// so no handler can run before its fields are set.
        /// </summary>
        public RedPacketCtr(LSharpBehavior behavior) {
            mBehavoir = behavior;
            mRoot = mBehavoir.GetComponent<UIComponent>();
            mCloseBtn = mBehavoir.GetCtrl("CloseBtn");
            mSendBtn = mBehavoir.GetCtrl("info_confirm_btn");
            mShowLog = mBehavoir.GetLabel("shoe_log_lab");
            mInfoTitle = mBehavoir.GetLabel("info_title_label");
            mInfoContent = mBehavoir.GetLabel("info_content_label");
            mInputLab = mBehavoir.GetLabel("cdkey_label");
            mInfoDetailLab = mBehavoir.GetLabel("info_detail_lab");
            mSendBtnLab = mBehavoir.GetLabel("dialog_button_enter");
            mInput = mBehavoir.GetCtrl("cdKey_code_input").GetComponent<UIInput>();
            mInfoContent.text = LanguageManager.GetInstance().GetText("red_packet_info_lab");
            // Shows what remains of the weekly allowance, weeklyPayMoney minus
            // weeklyMoneyGiftCount; for example 1000 and 300 give 700. OnSendSuccess rewrites this
            // label with the same formula.
            mInfoDetailLab.text = string.Format(LanguageManager.GetInstance().GetText("red_packet_detail_lab"),
                    MarriageManager.GetInstance().weeklyPayMoney - MarriageManager.GetInstance().weeklyMoneyGiftCount);
            mShowLog.text = LanguageManager.GetInstance().GetText("red_packet_get_log");
            mInfoTitle.text = LanguageManager.GetInstance().GetText("red_packet_title");
            mSendBtnLab.text = LanguageManager.GetInstance().GetText("red_packet_send_lab");
            weekMaxNum_ = VipManager.GetInstance().GetVipScore();
            AddLisiter();
        }

        /// <summary>
        /// Refuses to open for unmarried players and shows a tip instead; otherwise builds the
        /// panel from the asset bundle, which sets up its controller through the constructor.
        /// </summary>
        public static RedPacketCtr Create() {
            if (!MarriageManager.GetInstance().isMarried) {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("no_marriaged_tip"));
                return null;
            }
            GameObject obj = AssetBundleLoad.Instance.CreateGameObject(PATH);
            RedPacketCtr ctr = obj.GetControllerObj<RedPacketCtr>();
            return ctr;
        }
        private void AddLisiter() {
            UIEventListener.Get(mCloseBtn).onClick = OnClose;
            UIEventListener.Get(mSendBtn).onClick = OnSend;
            UIEventListener.Get(mShowLog.gameObject).onClick = OnShowLog;
        }

        /// <summary>
        /// Starts a fresh log list and asks the server for up to 50 entries for the current player;
        /// the reply goes to SuccessRequest.
        /// </summary>
        private void OnShowLog(GameObject go) {
            mlogs = new List<RedPacketLog>();
            SocketNetCommand command = new SocketNetCommand(28120, SuccessRequest, FailRequest);
            command.AddField("count", 50);
            command.AddField("lastLogTime", mLastTime);
            command.AddField("targetGpId", PlayerInfo.GetInstance().GetGpId());
            SocketManager.GetInstance().Send(command);
        }

        private void FailRequest(JsonValue json) {
        }

        /// <summary>
        /// Turns each log entry into a RedPacketLog, skips any whose id is already in the list, and
        /// opens the log panel with the result. The list is reset per request, so duplicates are
        /// only removed within one reply. A missing logs field returns without opening anything.
        /// </summary>
        private void SuccessRequest(JsonValue json) {
            JsonValue logs = json.Get("logs");
            if (logs.IsNull())
                return;
            for (int i = 0; i < logs.GetLength(); i++) {
                JsonValue jsonvalue = logs.Get(i);
                RedPacketLog log = new RedPacketLog();
                log.Init(jsonvalue);
                if (mlogs.Exists(g => {
                        return g.id == log.id;
                    })) {
                    continue;
                }
                mlogs.Add(log);
                // When the count reaches 50 the entry just added is removed again, so at most 49
                // are kept; a reply of 60 distinct entries ends with 49.
                if (mlogs.Count == 50)
                    mlogs.RemoveAt(mlogs.Count - 1);
            }
            if (mlogs.Count > 0)
                mLastTime = mlogs[mlogs.Count - 1].time;
            RedPacketLogsCtr.Create(mlogs);
        }
        /// <summary>
        /// Checks the typed amount in order: not empty, above zero, not above weekMaxNum_, and not
        /// above the inventory count of item 1002. The first failed check shows its tip and nothing
        /// is sent; with weekMaxNum_ at 500, an input of 600 stops at the third check.
        /// </summary>
        private void OnSend(GameObject go) {
            if (mInput.value == string.Empty) {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("input_red_packet_num_tip"));
                return;
            }
            int num = int.Parse(mInput.value);
            if (num <= 0) {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("input_red_packet_num_tip"));
                return;
            }
            if (num > weekMaxNum_) {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("input_red_packet_num_max_tip"));
                return;
            }
            if (num > KnapsackManager.GetInstance().GetItemNum(KnapsackManager.DIAMOND)) {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("knapsack_item_1002_not_enough_tip"));
                return;
            }

            SendRedPacket(num);
        }

        /// <summary>
        /// Sends the amount under money; moneyNum keeps it for OnSendSuccess.
        /// </summary>
        private void SendRedPacket(int num) {
            SocketNetCommand command = new SocketNetCommand(28118, OnSendSuccess, OnSendFail);
            command.AddField("money", num);
            moneyNum = num;
            SocketManager.GetInstance().Send(command);
        }

        /// <summary>
        /// Applies the currency change in the reply, adds the sent amount to the weekly counter and
        /// redraws the remaining allowance, so 700 remaining less a 200 gift shows 500.
        /// </summary>
        private void OnSendSuccess(JsonValue json) {
            RewardManager.GetInstance().ProcessCurrency(json, false, false);
            MarriageManager.GetInstance().weeklyMoneyGiftCount += moneyNum;
            mInfoDetailLab.text = string.Format(
                LanguageManager.GetInstance().GetText("red_packet_detail_lab"),
                MarriageManager.GetInstance().weeklyPayMoney -
                MarriageManager.GetInstance().weeklyMoneyGiftCount);
            WeakTipController.Create(LanguageManager.GetInstance().GetText("red_packet_send_success"));
        }

        private void OnSendFail(JsonValue json) {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("red_packet_send_fail"));
        }

        /// <summary>
        /// Ends the panel through its UIComponent.
        /// </summary>
        private void OnClose(GameObject go) {
            mRoot.End();
        }

    }

    /// <summary>
    /// Plays the gift-opening effect: the first effect waits for a click, the second then plays,
    /// and the stored reply is credited afterwards.
    /// </summary>
    public class RedPacketEffetCtr {
        private LSharpBehavior mBehavoir;
        private GameObject mEffectObj;
        private GameObject mEffect1;
        private GameObject mEffect2;
        private JsonValue mDataJson;
        /// <summary>
        /// Starts with the effect root hidden and the first effect selected, so nothing shows until
        /// Init is called.
        /// </summary>
        public RedPacketEffetCtr(LSharpBehavior behavior) {
            mBehavoir = behavior;
            mEffect1 = mBehavoir.GetCtrl("xhb_effect");
            mEffect2 = mBehavoir.GetCtrl("xhb_effect_2");
            mEffectObj = mBehavoir.GetCtrl("EffectObj");
            mEffectObj.SetActive(false);
            mEffect1.SetActive(true);
            mEffect2.SetActive(false);
        }

        /// <summary>
        /// Stores the reply to credit later and shows the first effect with its collider off;
        /// WaitEffect1 turns the collider back on after 0.15 seconds, so clicks in that window are
        /// ignored. Each call assigns the click handler again, replacing the previous one.
        /// </summary>
        public void Init(JsonValue json) {
            mEffectObj.SetActive(true);
            mEffect1.SetActive(true);
            mEffect2.SetActive(false);
            mDataJson = json;
            mEffect1.GetComponent<BoxCollider>().enabled = false;
            mBehavoir.StartCoroutine(WaitEffect1());
            UIEventListener.Get(mEffect1).onClick = OnOpenRedPacket;
        }

        /// <summary>
        /// Swaps to the second effect; the crediting happens in WaitEffect2.
        /// </summary>
        public void OnOpenRedPacket(GameObject go) {
            mEffect1.SetActive(false);
            mEffect2.SetActive(true);
            mBehavoir.StartCoroutine(WaitEffect2());
        }

        IEnumerator WaitEffect1() {
            yield return new WaitForSeconds(0.15f);
            mEffect1.GetComponent<BoxCollider>().enabled = true;
        }

        /// <summary>
        /// After one second credits the stored currency reply, waits one more frame, then hides the
        /// effect root and resets the children to the state Init expects.
        /// </summary>
        IEnumerator WaitEffect2() {
            yield return new WaitForSeconds(1.0f);
            RewardManager.GetInstance().ProcessCurrency(mDataJson, true, false);
            yield return 0;
            mEffectObj.SetActive(false);
            mEffect2.SetActive(false);
            mEffect1.SetActive(true);
        }

    }

    /// <summary>
    /// Lists received-gift entries by cloning a row template under a UITable.
    /// </summary>
    public class RedPacketLogsCtr {
        private const string PANEL_NAME = "RedPacketLogsPanel";
        private List<RedPacketLog> mLogs = new List<RedPacketLog>();
        private LSharpBehavior mBehavior;
        private GameObject mExitBg;
        private GameObject mExitBtn;
        private GameObject mRecordParent;
        private GameObject mRecordItem;
        private UILabel mTitleLab;
        public RedPacketLogsCtr(LSharpBehavior behavior) {
            mBehavior = behavior;
            InitModol();
        }

        /// <summary>
        /// Builds the panel and fills it from the given list, which is kept by reference rather
        /// than copied.
        /// </summary>
        public static RedPacketLogsCtr Create(List<RedPacketLog> logs) {
            GameObject obj = AssetBundleLoad.Instance.CreateGameObject(PANEL_NAME);
            RedPacketLogsCtr ctr = obj.GetControllerObj<RedPacketLogsCtr>();
            ctr.Init(logs);
            return ctr;
        }

        /// <summary>
        /// Both the background and the button close the panel.
        /// </summary>
        private void InitModol() {
            mExitBg = mBehavior.GetCtrl("exit_bg");
            mExitBtn = mBehavior.GetCtrl("exit_btn");

            UIEventListener.Get(mExitBg).onClick = OnExit;
            UIEventListener.Get(mExitBtn).onClick = OnExit;
            mRecordParent = mBehavior.GetCtrl("record_parent");
            mRecordItem = mBehavior.GetCtrl("record_item");
            mTitleLab = mBehavior.GetLabel("record_title_lab");
        }

        private void Init(List<RedPacketLog> logs) {
            mTitleLab.text = LanguageManager.GetInstance().GetText("red_packet_get_log");
            mLogs = logs;
            ShowLog();
        }

        /// <summary>
        /// Adds one row per entry whose isSend is false and writes ToLogString into the row's first
        /// label; entries with isSend true are left out. The template is hidden afterwards, so only
        /// the clones show.
        /// </summary>
        private void ShowLog() {
            for (int i = 0; i < mLogs.Count; i++) {
                if (mLogs[i].isSend == true)
                    continue;
                var row = NGUITools.AddChild(mRecordParent, mRecordItem);
                UILabel tmpLabel = row.GetComponentInChildren<UILabel>();
                if (tmpLabel)
                    tmpLabel.text = mLogs[i].ToLogString();
            }
            mRecordItem.SetActive(false);
            mRecordParent.GetComponent<UITable>().Reposition();
            mBehavior.StartCoroutine(Reposition());
        }
        /// <summary>
        /// The table is laid out once right away and again here two frames later, after the new
        /// rows have had updates to run.
        /// </summary>
        IEnumerator Reposition() {
            yield return 0;
            yield return 0;
            mRecordParent.GetComponent<UITable>().Reposition();
        }

        void OnExit(GameObject go) {
            mBehavior.GetComponent<UIComponent>().End();
        }

    }

    /// <summary>
    /// One ring attribute row: shows the type's config at its current level and raises that level
    /// by one through the server, spending a point from MarriageManager's shared remaining count.
    /// </summary>
    public class RingPointItemCtr {
        private LSharpBehavior mBehavior;
        private UISprite mIcon;
        private UILabel mRingPointName;
        private UILabel mRingPointLevel;
        private UILabel mRingPointDes;
        private GameObject mAddBtn;
        private GameObject mShowPropSite;
        private MarriageRingPanelCtr mParentCtr;
        /// <summary>
        /// Config at the level currently shown; id_ is the attribute type and level_ the level,
        /// used to look up the next level.
        /// </summary>
        private RingPointPropLevelConfig mConfig;
        public RingPointItemCtr(LSharpBehavior behavior) {
            mBehavior = behavior;
            mIcon = mBehavior.GetSprite("RingPointIcon");
            mRingPointName = mBehavior.GetLabel("RingPointName");
            mRingPointLevel = mBehavior.GetLabel("RingPointLevel");
            mRingPointDes = mBehavior.GetLabel("RingPointDes");
            mAddBtn = mBehavior.GetCtrl("AddPointBtn");
            mShowPropSite = mBehavior.GetCtrl("ShowPropSite");
            UIEventListener.Get(mIcon.gameObject).onClick = OnShowProp;
            UIEventListener.Get(mAddBtn).onClick = OnAdd;
        }

        /// <summary>
        /// Loads the config for this type at the level MarriageManager reports; if there is none,
        /// it logs and leaves the row unfilled. Init must succeed before the add button is used,
        /// since OnAdd and RefreshBtn read mConfig.
        /// </summary>
        public void Init(int type, MarriageRingPanelCtr ctr) {
            mParentCtr = ctr;
            RingPointPropLevelConfig config =
                MarriageManager.GetInstance().GetRingPointPropLevelConfig(type,
                        MarriageManager.GetInstance().GetPonitLevelByType(type));
            if (config == null) {
                BJDebug.LogCR("RingPointPropLevelConfig is null");
                return;
            }
            mConfig = config;


            // The icon sprite and the name text key both come from the type id.
            mIcon.spriteName = mConfig.id_.ToString();
            mRingPointName.text = LanguageManager.GetInstance().GetText("RingPointType_" + mConfig.id_.ToString());
            mRingPointLevel.text = string.Format(
                LanguageManager.GetInstance().GetText("player_level_label"),
                mConfig.level_);
            // The description needs at least two battle property keys; the first two in the
            // dictionary's enumeration order fill its two slots.
            string[] keys = new string[mConfig.battlePorpDic_.Count];
            mConfig.battlePorpDic_.Keys.CopyTo(keys, 0);

            mRingPointDes.text = string.Format(LanguageManager.GetInstance().GetText("RingPointTypeDes"),
                                               LanguageManager.GetInstance().GetText("battle_prop_" + keys[0]),
                                               LanguageManager.GetInstance().GetText("battle_prop_" + keys[1]));
            RefreshBtn();

        }

        /// <summary>
        /// A missing config for level_ + 1 means the top level has been reached. That check runs
        /// before the point check, so at the maximum level the max-level tip shows even when points
        /// are left.
        /// </summary>
        private void OnAdd(GameObject go) {
            if (
                MarriageManager.GetInstance().GetRingPointPropLevelConfig(mConfig.id_,
                        mConfig.level_ + 1) == null) {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("RingPropLevelMax"));
                return;
            }
            if (!IsCanAdd()) {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("RingPropPointNotEnough"));
                return;
            }
            SocketNetCommand command = new SocketNetCommand(28114, OnLevelUpSuccess,
                    OnLevelUpFail);
            command.AddField("id", mConfig.id_);
            SocketManager.GetInstance().Send(command);
        }
        /// <summary>
        /// Uses a grey plus sprite when no next level exists and the normal plus otherwise, with
        /// the same next-level test as OnAdd.
        /// </summary>
        private void RefreshBtn() {
            if (
                MarriageManager.GetInstance().GetRingPointPropLevelConfig(mConfig.id_,
                        mConfig.level_ + 1) == null) {
                mAddBtn.GetComponent<UISprite>().spriteName = "common_jiahuise";
                return;
            } else {
                mAddBtn.GetComponent<UISprite>().spriteName = "common_jia";
                return;
            }
        }

        /// <summary>
        /// On success mirrors the server locally: one point fewer and the level raised by one; then
        /// this row and the parent's remaining-point label are redrawn. Refresh reads the new level
        /// back from MarriageManager.
        /// </summary>
        private void OnLevelUpSuccess(JsonValue json) {
            MarriageManager.GetInstance().mRemainPoint--;
            MarriageManager.GetInstance().SetPointLevel(mConfig.id_, mConfig.level_ + 1);
            Refresh();
            mParentCtr.RefrehRemainPoint();
        }
        /// <summary>
        /// Reacts to the status code under sc: 9604 marks the player unmarried and closes the
        /// parent panel, while 9605 and 9606 only show tips; any other code shows nothing.
        /// </summary>
        private void OnLevelUpFail(JsonValue json) {
            if (json.Get("sc").GetInt() == 9604) {
                MarriageManager.GetInstance().isMarried = false;
                WeakTipController.Create(LanguageManager.GetInstance().GetText("NotHasCouple"));
                mParentCtr.OnClose(null);
            }
            if (json.Get("sc").GetInt() == 9605)
                WeakTipController.Create(LanguageManager.GetInstance().GetText("MarriageRingPointNotEnough"));
            if (json.Get("sc").GetInt() == 9606)
                WeakTipController.Create(LanguageManager.GetInstance().GetText("MarriageRingPropLevelMax"));
        }

        private bool IsCanAdd() {
            return MarriageManager.GetInstance().mRemainPoint > 0;
        }

        private void OnShowProp(GameObject go) {

        }

        /// <summary>
        /// Reloads the config at MarriageManager's stored level and updates only the level label
        /// and the button; the icon, name and description keep the values Init set.
        /// </summary>
        public void Refresh() {
            RingPointPropLevelConfig config =
                        MarriageManager.GetInstance().GetRingPointPropLevelConfig(mConfig.id_,
                            MarriageManager.GetInstance().GetPonitLevelByType(mConfig.id_));
            if (config == null) {
                BJDebug.LogCR("RingPointPropLevelConfig is null");
                return;
            }
            mConfig = config;
            mRingPointLevel.text = string.Format(
                LanguageManager.GetInstance().GetText("player_level_label"),
                mConfig.level_);
            RefreshBtn();


        }
    }

    /// <summary>
    /// Shows two lists of battle properties, one for the current ring level and one for spent
    /// points, and keeps the row objects between calls.
    /// </summary>
    public class ShowPropCtr {
        /// <summary>
        /// Row objects for the ring-level grid, reused by Refresh.
        /// </summary>
        private List<BattlePropItem> mLevelPropItems = new List<BattlePropItem>();
        private List<BattlePropItem> mPointPropItems = new List<BattlePropItem>();
        private LSharpBehavior mBehavior;
        private UILabel mNowPropTitle;
        private UIGrid mNowGrid;
        private GameObject mPreItem;
        private UIGrid mPointPropGrid;
        private GameObject mClosePropZone;
        private GameObject mClosePropZoneBtn;
        public ShowPropCtr(LSharpBehavior behavior) {
            mBehavior = behavior;
            mNowGrid = mBehavior.GetGrid("NowPropGrid");
            mPointPropGrid = mBehavior.GetGrid("NowRingPropPointGrid");
            mNowPropTitle = mBehavior.GetLabel("NowPropTitle");
            mNowPropTitle.text = LanguageManager.GetInstance().GetText("NowPropTitle");
            mPreItem = mBehavior.GetCtrl("BattlePropItemObj");
            mClosePropZone = mBehavior.GetCtrl("ClosePropZone");
            mClosePropZoneBtn = mBehavior.GetCtrl("ClosePropZoneBtn");
            UIEventListener.Get(mClosePropZone).onClick = OnHidePanel;
            UIEventListener.Get(mClosePropZoneBtn).onClick = OnHidePanel;
        }

        public void RefreshTiele(string lab) {
            mNowPropTitle.text = lab;
        }

        /// <summary>
        /// For each grid, existing rows are reused in order, extra rows are created when the data
        /// has more entries, and surplus rows are hidden. With 3 rows and 5 entries, 3 are
        /// refreshed and 2 created; with 3 rows and 2 entries, 2 are refreshed and 1 hidden.
        /// </summary>
        public void Refresh() {
            Dictionary<string, string> dic =
                     MarriageManager.GetInstance().GetRingLevelConfig(MarriageManager.GetInstance().mRingLevel).battlePorpDic_;
            if (mLevelPropItems.Count > 0) {
                int index = 0;
                foreach (KeyValuePair<string, string> pair in dic) {
                    if (index < mLevelPropItems.Count) {
                        mLevelPropItems[index].GetGameObject().SetActive(true);
                        mLevelPropItems[index].Refresh(pair.Key, pair.Value);
                        index++;
                    } else {
                        CreateItem(pair);
                        index++;
                    }
                }
                if (dic.Count < mLevelPropItems.Count) {
                    for (int i = dic.Count; i < mLevelPropItems.Count; i++) {
                        mLevelPropItems[i].GetGameObject().SetActive(false);
                    }
                }
            } else {
                foreach (KeyValuePair<string, string> pair in dic) {
                    CreateItem(pair);
                }
            }
            mNowGrid.repositionNow = true;

            // Same reuse scheme for the point totals from GetPointBattleMap.
            Dictionary<string, string> dicPoint =
                MarriageManager.GetInstance().GetPointBattleMap();
            if (mPointPropItems.Count > 0) {
                int index = 0;
                foreach (KeyValuePair<string, string> pair in dicPoint) {
                    if (index < mPointPropItems.Count) {
                        mPointPropItems[index].GetGameObject().SetActive(true);
                        mPointPropItems[index].Refresh(pair.Key, pair.Value);
                        index++;
                    } else {
                        CreatePointItem(pair);
                        index++;
                    }
                }
                if (dicPoint.Count < mPointPropItems.Count) {
                    for (int i = dicPoint.Count; i < mPointPropItems.Count; i++) {
                        mPointPropItems[i].GetGameObject().SetActive(false);
                    }
                }
            } else {
                foreach (KeyValuePair<string, string> pair in dicPoint) {
                    CreatePointItem(pair);
                }
            }
            mPointPropGrid.repositionNow = true;
        }

        /// <summary>
        /// Clones the shared template into the level grid and records the row for reuse;
        /// CreatePointItem does the same for the point grid.
        /// </summary>
        void CreateItem(KeyValuePair<string, string> item) {
            BattlePropItem propItem = BattlePropItem.Create(mPreItem, mNowGrid.gameObject);
            propItem.Refresh(item.Key, item.Value);
            mLevelPropItems.Add(propItem);
        }

        void CreatePointItem(KeyValuePair<string, string> item) {
            BattlePropItem propItem = BattlePropItem.Create(mPreItem, mPointPropGrid.gameObject);
            propItem.Refresh(item.Key, item.Value);
            mPointPropItems.Add(propItem);
        }

        /// <summary>
        /// Shrinks the panel to zero scale over 0.15 seconds and then deactivates it; nothing in
        /// this class restores the scale.
        /// </summary>
        void OnHidePanel(GameObject go) {
            TweenParms tp = new TweenParms()
                .Prop("localScale", Vector3.zero)
                .OnComplete(() => { mBehavior.gameObject.SetActive(false); });

            HOTween.To(mBehavior.gameObject.transform, 0.15f, tp);
        }
    }

    /// <summary>
    /// One property row showing a current value and, when one is given, a next value with an arrow
    /// sprite.
    /// </summary>
    public class ShowPropItemNext {
        private LSharpBehavior mBehavior;
        private UILabel mPropName;
        private UILabel mPropNowValue;
        private UILabel mPropNextValue;
        private GameObject mNextSprite;
        private string keyName;

        public ShowPropItemNext(LSharpBehavior behavior) {
            mBehavior = behavior;
            mPropName = mBehavior.GetLabel("PropName");
            mPropNowValue = mBehavior.GetLabel("PropNowValue");
            mPropNextValue = mBehavior.GetLabel("PropNextValue");
            mNextSprite = mBehavior.GetCtrl("NextSprite");
        }

        /// <summary>
        /// Clones the template under the parent and activates the clone whatever the template's own
        /// state, then fills it.
        /// </summary>
        public static ShowPropItemNext Create(GameObject target, GameObject parent, string name, string nowV, string nextV) {
            GameObject obj = NGUITools.AddChild(parent, target);
            obj.SetActive(true);
            ShowPropItemNext ctrl = obj.GetControllerObj<ShowPropItemNext>();
            ctrl.Init(name, nowV, nextV);
            return ctrl;
        }

        /// <summary>
        /// Each value goes through JudgeRate with the property name. An empty now value leaves the
        /// label's existing text. An empty next value hides both the next value and its sprite, and
        /// a non-empty one shows them again.
        /// </summary>
        public void Init(string name, string nowV, string nextV) {
            keyName = name;
            mPropName.text = BattleProp.GetPropName(name);
            if (!string.IsNullOrEmpty(nowV)) {
                mPropNowValue.text = BattleExtraProp.JudgeRate(nowV, name);
            }
            if (!string.IsNullOrEmpty(nextV)) {
                mPropNextValue.gameObject.SetActive(true);
                mNextSprite.gameObject.SetActive(true);
                mPropNextValue.text = BattleExtraProp.JudgeRate(nextV, name);
            } else {
                mPropNextValue.gameObject.SetActive(false);
                mNextSprite.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Renames the row's GameObject to a number chosen by its property key, from 1 for attack
        /// up to 20 for holyArmor; any other key, or a row never initialised, gets 21.
        /// </summary>
        public void SetName() {
            switch (keyName) {
                case "attack": mBehavior.gameObject.name = (1).ToString(); break;
                case "hp": mBehavior.gameObject.name = (2).ToString(); break;
                case "armor": mBehavior.gameObject.name = (3).ToString(); break;
                case "magicArmor": mBehavior.gameObject.name = (4).ToString(); break;
                case "crit": mBehavior.gameObject.name = (5).ToString(); break;
                case "defyCrit": mBehavior.gameObject.name = (6).ToString(); break;
                case "hit": mBehavior.gameObject.name = (7).ToString(); break;
                case "dodge": mBehavior.gameObject.name = (8).ToString(); break;
                case "speed": mBehavior.gameObject.name = (9).ToString(); break;
                case "castHurtRate": mBehavior.gameObject.name = (10).ToString(); break;
                case "hurtRate": mBehavior.gameObject.name = (11).ToString(); break;
                case "PVPCastHurtRate": mBehavior.gameObject.name = (12).ToString(); break;
                case "PVPHurtRate": mBehavior.gameObject.name = (13).ToString(); break;
                case "attackRate": mBehavior.gameObject.name = (14).ToString(); break;
                case "hpRate": mBehavior.gameObject.name = (15).ToString(); break;
                case "armorRate": mBehavior.gameObject.name = (16).ToString(); break;
                case "magicArmorRate": mBehavior.gameObject.name = (17).ToString(); break;
                case "beCureRate": mBehavior.gameObject.name = (18).ToString(); break;
                case "holyHurt": mBehavior.gameObject.name = (19).ToString(); break;
                case "holyArmor": mBehavior.gameObject.name = (20).ToString(); break;
                default: mBehavior.gameObject.name = (21).ToString(); break;
            }
        }
    }
}
