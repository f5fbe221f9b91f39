/*
 * Process-wide battle state held as a lazy singleton. Create resets the fields, stores the
 * server's battle JSON and parses it: ids, seeds, attack and defend team lists, wave counts, skip
 * and triple-speed rights, and the player's saved session. Auto play, speed index and camera
 * percentage are written back through ToSessionJson and broadcast as SESSION_CHANGE whenever they
 * change. Action players added during play become the logs returned by GetBattleLogs. Most getters
 * assume Create has run. ReleaseContext drops the instance so the next GetInstance builds a fresh
 * one.
 */
using System;
using System.Collections.Generic;

public class TBBattleContext
{
    public const string BATTLE_ID = "battleId";
    public const string BATTLE_SEED = "seed";
    public const string BATTLE_AI_SEED = "seedAi";
    public const string BATTLE_TYPE = "battleType";
    public const string BATTLE_EXTEND_INFO = "battleInfo";
    public const string BATTLE_ACTION_LOGS = "logs";
    public const string BATTLE_PARAM = "param";
    public const string BATTLE_ANIMATION_INDEX = "animIndex";
    public const string ATTACK_TEAM_INFOS = "attackTeamInfos";
    public const string DEFEND_TEAM_INFOS = "defendTeamInfos";
    public const string IS_VIDEO_KEY = "isVideo";
    public const string IS_REVERT_KEY = "isRevert";
    public const string IS_AUTO_KEY = "isAuto";
    public const string IS_SPEED_UP_KEY = "isSpeedUp";
    public const string CAMERA_PERCENTAGE = "cameraPercentage";
    public const string SESSION_KEY = "session";
    public const string BATTLE_WIN_COUNT = "shouldWinCount";

    public const string EXTRA_DEFEND_INFO = "extraDefendInfo";

    public const string CAN_SKIP = "canSkip";
    public const string CAN_SKIP_VIP_LEVEL = "canSkipVipLevel";
    public const string CAN_BATTLE_TRIP_SPEED = "canBattleTripleSpeed";
    public const string CAN_BATTLE_TRIP_SPEED_VIP_LEVEL = "canBattleTripleSpeedVipLevel";

    /// <summary>
    /// Total number of battles; ParseData sets it to attacks + defends - 1.
    /// </summary>
    private int totalBattleCount_ = 1; // for status multiple times
    /// <summary>
    /// Wins needed; ParseData replaces -1 with the total when the JSON gives no positive value.
    /// </summary>
    private int shouldWinCount = -1;
    private int curBattleTurn_;
    /// <summary>
    /// Only ever set to 120; UpdateBattleMaxTimeByIndex returns it unchanged.
    /// </summary>
    private int curMaxBattleTime_ = 120;
    /// <summary>
    /// Overwritten with maxTurns by UpdateBattleMaxTimeByIndex.
    /// </summary>
    private int curMaxBattleTurn_ = 1200;
    private int curBattleCount_ = -1;
    private ulong battleSeed_ = 0;
    private ulong aiBattleSeed_ = 0;
    private BattleParam battleParam_ = null;
    private TBBattleType battleType_;

    private JsonValue battleJsonData_ = null;
    private JsonValue attacks_ = null;
    private JsonValue defends_ = null;
    private JsonValue attackTeamInfos_ = null;
    private JsonValue defendTeamInfos_ = null;
    private JsonValue timeOut_ = null;
    /// <summary>
    /// Read from battleInfo with a default of 30. ResetData does not clear it, so when battleInfo
    /// is null it keeps the previous battle's value, or 0 on a new context.
    /// </summary>
    private int maxTurns;

    // indicating attack index and defend index
    private int attackIndex_ = 0;
    private int defendIndex_ = 0;

    private JsonValue battleExtendInfo_ = null;  // for extend functions


    private JsonValue battleLogs_ = null; // for replay
    private JsonValue extraDefendData = null; // 额外的阵容数据

    private List<TBActionPlayer> allBattleActions_ = null;
    /// <summary>
    /// The setters below store the caller's array reference in place of these.
    /// </summary>
    private int[] attacksSkill_ = new int[5];
    private int[] defendsSkill_ = new int[5];

    private string battleId_;
    private bool isCanPause_ = false;
    protected bool canSkip = false;
    protected int skipVipLevel;
    protected bool canTrip = false;
    protected int tripVipLevel;

    private bool isVideo_ = false;
    private bool Is_Battle_On = false;
    protected bool isAuto_ = true;
    private bool isRevert_ = false;

    private List<float> speedUpRatesList_ = new List<float>();
    /// <summary>
    /// Fallback speed rates, used only when GlobalConfig provides none.
    /// </summary>
    public static float[] SPEED_RATE = new float[3] { 1.2f, 1.7f, 2.5f };
    private float speedRate_ = SPEED_RATE[0];
    private float skillSpeedRate_ = 1.0f;
    /// <summary>
    /// Index into speedUpRatesList_; 1 selects the second rate.
    /// </summary>
    private int speedUpIndex_ = 1;
    private int lastResult_ = TBBattleResult.none;
    private float percentage_;

    protected BattleDropManager dropManager;

    private static TBBattleContext instance_ = null;

    /// <summary>
    /// Built on first call; ReleaseContext resets the field so a later call starts from defaults.
    /// </summary>
    public static TBBattleContext GetInstance()
    {
        if(instance_ == null)
        {
            instance_ = new TBBattleContext();
        }

        return instance_;
    }

    public static void ReleaseContext()
    {
        instance_ = null;
    }
    // 设置战斗
    public void Create(JsonValue json)
    {
        // The order matters. ResetData gives a new action list, ParseData needs battleJsonData_,
        // UpdateBattleMaxTimeByIndex needs the dropManager that ParseData creates, and SetIsAuto
        // broadcasts the session once isAuto_ reflects the session and battle type.
        ResetData();
        battleJsonData_ = json;
        ParseData();
        UpdateBattleMaxTimeByIndex(0);
        SetIsAuto(isAuto_);
        
    }

    protected void ParseData()
    {
        battleId_ = battleJsonData_.Get(BATTLE_ID).GetString();
        battleType_ = (TBBattleType)battleJsonData_.Get(BATTLE_TYPE).GetInt();
        attacks_ = battleJsonData_.Get("attacks");
        defends_ = battleJsonData_.Get("defends");
        attackTeamInfos_ = battleJsonData_.Get(ATTACK_TEAM_INFOS);
        defendTeamInfos_ = battleJsonData_.Get(DEFEND_TEAM_INFOS);
        extraDefendData = battleJsonData_.Get(EXTRA_DEFEND_INFO);

        battleParam_ = new BattleParam(battleJsonData_.Get(BATTLE_PARAM));
        battleSeed_ = battleJsonData_.Get(BATTLE_SEED).GetULong();
        aiBattleSeed_ = battleJsonData_.Get(BATTLE_AI_SEED).GetULong();

        battleExtendInfo_ = battleJsonData_.Get(BATTLE_EXTEND_INFO);

        if (battleExtendInfo_ != null)
        {
            maxTurns = JsonUtility.GetInt(battleExtendInfo_, "maxTurns", 30);
        }
        // Example: 1 attack team and 3 defend teams give 1 + 3 - 1 = 3 battles.
        totalBattleCount_ = attacks_.GetLength() + defends_.GetLength() - 1;
        battleLogs_ = battleJsonData_.Get(BATTLE_ACTION_LOGS);
        shouldWinCount = JsonUtility.GetInt(battleJsonData_, BATTLE_WIN_COUNT, -1);
        // A missing or non-positive count means every battle must be won; with 3 battles and no
        // key the result is 3.
        shouldWinCount = shouldWinCount > 0 ? shouldWinCount : totalBattleCount_;

        isVideo_ = battleJsonData_.Get(IS_VIDEO_KEY).GetInt() > 0 ? true : false;
        isRevert_ = battleJsonData_.Get(IS_REVERT_KEY).GetInt() > 0 ? true : false;
        // Only the value 1 grants the right, so 2 gives false, unlike the > 0 tests used for
        // isVideo and isRevert.
        canSkip = JsonUtility.GetInt(battleJsonData_, CAN_SKIP, 0) == 1 ? true : false;
        skipVipLevel = battleJsonData_.Get(CAN_SKIP_VIP_LEVEL).GetInt();
        canTrip = JsonUtility.GetInt(battleJsonData_, CAN_BATTLE_TRIP_SPEED, 0) == 1 ? true : false;
        tripVipLevel = battleJsonData_.Get(CAN_BATTLE_TRIP_SPEED_VIP_LEVEL).GetInt();

        // The rates list must exist before it is indexed, and index 1 needs at least two rates.
        HandleSpeedUpRates();
        speedUpIndex_ = 1;
        UnityEngine.Time.timeScale = speedRate_ = speedUpRatesList_[speedUpIndex_];
        JsonValue session = battleJsonData_.Get(SESSION_KEY);

        if (!session.IsNull())
        {
            isAuto_ = session.Get(IS_AUTO_KEY).GetInt() > 0 ? true : false;
            // A missing index falls back to 1, and one past the end is clamped to the last rate;
            // with 3 rates, index 5 becomes 2.
            speedUpIndex_ = session.Get(IS_SPEED_UP_KEY).IsNull() ? 1 : session.Get(IS_SPEED_UP_KEY).GetInt();
            if (speedUpIndex_ >= speedUpRatesList_.Count)
            {
                speedUpIndex_ = speedUpRatesList_.Count - 1;
            }

            if (!session.Get(CAMERA_PERCENTAGE).IsNull())
            {
                percentage_ = session.Get(CAMERA_PERCENTAGE).GetFloat();
                CameraManager.GetInstance().SetCameraPercentage(percentage_);
            }
            speedRate_ = speedUpRatesList_[speedUpIndex_];
            UnityEngine.Time.timeScale = speedRate_;
        }

        // Guide and try battles override the session with auto play and the second rate. GVG
        // battles force auto but keep the session speed.
        if (battleType_ == TBBattleType.guideBattle)
        {
            isAuto_ = true;
            speedRate_ = speedUpRatesList_[1];
            UnityEngine.Time.timeScale = speedRate_;
        }

        if (battleType_ == TBBattleType.gvgBattle)
        {
            isAuto_ = true;
        }

        if (battleType_ == TBBattleType.tryBattle)
        {
            isAuto_ = true;
            speedRate_ = speedUpRatesList_[1];
            UnityEngine.Time.timeScale = speedRate_;
        }

        // Drops are configured from the extend info; relic story battles turn them off.
        dropManager = new BattleDropManager(battleExtendInfo_);
        if (battleType_ == TBBattleType.relicStoryBattle)
        {
            dropManager.SetIsDrop(false);
        }
    }

    private void HandleSpeedUpRates()
    {
        speedUpRatesList_.Clear();
        if (GlobalConfig.GetInstance().battleSpeedUpRates.Count > 0)
        {
            // The config list is copied, so later edits here never touch GlobalConfig's list.
            speedUpRatesList_ = new List<float>(GlobalConfig.GetInstance().battleSpeedUpRates);
        }
        else
        {
            speedUpRatesList_.Add(SPEED_RATE[0]);
            speedUpRatesList_.Add(SPEED_RATE[1]);
            speedUpRatesList_.Add(SPEED_RATE[2]);
        }
    }

    /// <summary>
    /// Without the triple-speed right the last rate is hidden, so 3 rates offer 2 choices.
    /// </summary>
    public int GetSpeedUpRateCount()
    {
        if (canTrip)
        {
            return speedUpRatesList_.Count;
        }
        else
        {
            return speedUpRatesList_.Count - 1;
        }
    }

    public string GetBattleId()
    {
        return battleId_;
    }

    public BattleDropManager GetDropManager()
    {
        return dropManager;
    }

    public TBBattleType GetBattleType()
    {
        return battleType_;
    }

    public int GetRandNum()
    {
        return TBBattleRandGenerator.GetInstance().GetRandNum();
    }

    public bool IsVideo()
    {
        return isVideo_;
    }

    public bool IsRevert()
    {
        return isRevert_;
    }

    public bool IsAttackRevert(bool isAttack)
    {
        // XOR flips the side when the battle is reversed: isAttack true with isRevert_ true gives
        // false.
        return isAttack ^ isRevert_;
    }

    public int GetLastResult()
    {
        return lastResult_;
    }

    public void SetLastResult(int lastResult)
    {
        lastResult_ = lastResult;
    }

    public bool CanSkip()
    {
        return canSkip;
    }

    public int GetCanSkipVipLevel()
    {
        return skipVipLevel;
    }

    public bool CanTripSpeed()
    {
        return canTrip;
    }

    public int GetCanTripSpeedVipLevel()
    {

        return tripVipLevel;
    }

    public float GetSpeedRate()
    {
        // The effective rate multiplies the chosen speed by the current skill factor; 1.7 × 0.5
        // gives 0.85.
        return speedRate_ * skillSpeedRate_;
    }

    public void SetSkillSpeedRate(float skillSpeedRate)
    {
        skillSpeedRate_ = skillSpeedRate;
    }

    public void ResetSkillSpeedRate()
    {
        skillSpeedRate_ = 1.0f;
    }

    public bool IsAuto()
    {
        // Guide battles always report manual play even though ParseData stores isAuto_ as true for
        // them.
        if (battleType_ == TBBattleType.guideBattle)
        {
            return false;
        }

        return isAuto_;
    }

    public void SetIsVideo(bool isVideo)
    {
        isVideo_ = isVideo;
    }

    public void SetIsRevert(bool isRevert)
    {
        isRevert_ = isRevert;
    }
    // 关联到UI操作上
    public void SetIsAuto(bool isAuto)
    {
        // Guide battles ignore the request and send no SESSION_CHANGE.
        if (battleType_ == TBBattleType.guideBattle)
        {
            return;
        }

        isAuto_ = isAuto;
        EventNotificationCenter.GetInstance().Broadcast<JsonValue>("SESSION_CHANGE", ToSessionJson());
    }

    public void SetSpeedup(int speedUpIndex)
    {
        speedUpIndex_ = speedUpIndex;

        // Only indexes past the end are clamped. Unlike ParseData, this path does not change
        // Time.timeScale.
        if (speedUpIndex_ >= speedUpRatesList_.Count)
        {
            speedUpIndex_ = speedUpRatesList_.Count - 1;
        }

        speedRate_ = speedUpRatesList_[speedUpIndex_];
        EventNotificationCenter.GetInstance().Broadcast<JsonValue>("SESSION_CHANGE", ToSessionJson());
    }

    public void SetPercentage()
    {
        // A camera value of -1 keeps the previous percentage.
        if (CameraManager.GetInstance().GetCameraPercentage() != -1)
        {
            percentage_ = CameraManager.GetInstance().GetCameraPercentage();
        }
        EventNotificationCenter.GetInstance().Broadcast<JsonValue>("SESSION_CHANGE", ToSessionJson());
    }

    public void SetBattleTimeScale(float time)
    {
    }

    public int GetSpeedUpIndex()
    {
        return speedUpIndex_;
    }

    public float GetPercentage()
    {
        return percentage_;
    }

    public float GetSpeedUpRate()
    {
        return speedRate_;
    }

    public JsonValue ToSessionJson()
    {
        JsonValue session = new JsonValue();
        session.Add(IS_AUTO_KEY, isAuto_ ? 1 : 0);
        session.Add(IS_SPEED_UP_KEY, speedUpIndex_);

        // For normal dungeon, medal pillage and dark cave battles, the percentage is refreshed
        // from the camera and written only when the camera reports something other than -1. Other
        // battle types always write the stored value, so building the session can change
        // percentage_.
        if (battleType_ == TBBattleType.normalDungeonBattle || battleType_ == TBBattleType.medalPillageBattle || battleType_ == TBBattleType.darkCaveBattle)
        {
            if (CameraManager.GetInstance().GetCameraPercentage() != -1)
            {
                percentage_ = CameraManager.GetInstance().GetCameraPercentage();
                session.Add(CAMERA_PERCENTAGE, percentage_);
            }
        }
        else
        {
            session.Add(CAMERA_PERCENTAGE, percentage_);
        }
        return session;
    }

    /// <summary>
    /// 拿到战斗时间上限
    /// </summary>
    public int GetBattleMaxTime()
    {
        return curMaxBattleTime_;
    }

    /// <summary>
    /// 拿到战斗回合上限
    /// </summary>
    public int GetBattleMaxTurn()
    {
        return curMaxBattleTurn_;
    }

    public int GetBattleCurTurn()
    {
        return curBattleTurn_;
    }

    public void SetBattleCurTurn(int turn)
    {
        curBattleTurn_ = turn;
    }

    /// <summary>
    /// 拿到战斗总场次
    /// </summary>
    public int GetBattleCount()
    {
        return totalBattleCount_;
    }

    public int GetShouldWinCount()
    {
        return shouldWinCount;
    }

    /// <summary>
    /// 设置战斗战斗场次
    /// </summary>
    public void SetCurBattleIndex(int curBattleCount)
    {
        curBattleCount_ = curBattleCount;
    }

    /// <summary>
    /// 拿到当前战斗场次
    /// </summary>
    public int GetCurBattleIndex()
    {
        return curBattleCount_;
    }

    public void SetIsBattleOn(bool isBattleOn)
    {
        Is_Battle_On = isBattleOn;
    }

    public bool GetIsBattleOn()
    {
        return Is_Battle_On;
    }

    /// <summary>
    /// 更新战斗回合上限
    /// </summary>
    public int UpdateBattleMaxTimeByIndex(int index)
    {
        // Sets the turn cap to maxTurns whatever the index, passes the index to the drop manager,
        // and returns the fixed time cap of 120.
        curMaxBattleTurn_ = maxTurns;
        dropManager.UpdateBattleCount(index);
        return curMaxBattleTime_;
    }

    public BattleParam GetBattleParam()
    {
        return battleParam_;
    }

    public JsonValue GetJsonData()
    {
        return battleJsonData_;
    }

    public JsonValue GetExtraDefendData()
    {
        return extraDefendData;
    }
    /// <summary>
    /// 重载，能拿到攻击队和防守队的数据
    /// "attack" --> 第一场战斗的数据
    /// </summary>
    public JsonValue GetAttackTeamData(int index)
    {
        // Returns null when the index is past the end of the list or the list is null.
        return SafeGetJson(attacks_, index);
    }

    public JsonValue GetDefendTeamData(int index)
    {
        return SafeGetJson(defends_, index);
    }

    public JsonValue GetTeamData(int index, bool isAttack)
    {
        if (isAttack)
        {
            return GetAttackTeamData(index);
        }
        else
        {
            return GetDefendTeamData(index);
        }
    }

    public JsonValue GetBattleExtendData()
    {
        return battleExtendInfo_;
    }

    public void RefreshBattleExtendData(string key, object val)
    {
        // Requires battleExtendInfo_ to be non-null, which holds only when the battle JSON had
        // battleInfo.
        battleExtendInfo_.Add(key, val);
    }

    /// <summary>
    /// 每一场战斗内发生的事件数据
    /// </summary>
    public JsonValue GetActionsData()
    {
        return battleLogs_;
    }

    /// <summary>
    /// 传入场次index，顺序返回 *每一场战斗内发生的事件数据
    /// </summary>
    public JsonValue GetBattleLog(int index)
    {
        // Indexes past the end give null; battleLogs_ must be non-null.
        if (index >= battleLogs_.GetLength())
        {
            return null;
        }
        return battleLogs_.Get(index);
    }

    public JsonValue GetBattleLogs()
    {
        JsonValue json = JsonValue.Array();

        // One array per action player, in the order AddActionPlayer received them.
        foreach (TBActionPlayer action in allBattleActions_)
        {
            json.Add(action.ToJson());
        }

        return json;
    }

    /// <summary>
    /// 为了生成服务器需要的战斗记录
    /// </summary>
    public void AddActionPlayer(TBActionPlayer actionPlayer)
    {
        allBattleActions_.Add(actionPlayer);
    }

    /// <summary>
    /// Drops the battles logged so far, so a chain run again from its first battle logs that run only.
    /// </summary>
    public void ClearActionPlayers()
    {
        allBattleActions_.Clear();
    }

    //游戏主控制器传递，支持替代伪随机数
    public ulong GetBattleSeed()
    {
        return battleSeed_;
    }

    public ulong GetAIBattleSeed()
    {
        return aiBattleSeed_;
    }

    /// <summary>
    /// 拿到进攻方当前index
    /// </summary>
    public int GetCurAttackIdx()
    {
        return attackIndex_;
    }

    /// <summary>
    /// 拿到防守方当前index
    /// </summary>
    public int GetCurDefendIdx()
    {
        return defendIndex_;
    }

    public int GetIdx(bool isAttack)
    {
        return isAttack ? attackIndex_ : defendIndex_;
    }

    public bool IsAlive(bool isAttack, int idx)
    {
        // Entries below the side's current index count as gone. With attack index 2, idx 1 gives
        // false and idx 2 gives true.
        return idx >= GetIdx(isAttack);
    }

    public bool IsCanPause()
    {
        return isCanPause_;
    }

    public void SetIsCanPause(bool isCanPause)
    {
        isCanPause_ = isCanPause;
    }

    private JsonValue SafeGetJson(JsonValue json, int index)
    {
        JsonValue object_data = null;
        if (json != null && json.GetLength() > index)
        {
            object_data = json.Get(index);
        }

        return object_data;
    }

    public void SetAttacksSkill(int[] attacksSkill)
    {
        attacksSkill_ = attacksSkill;
    }

    public int[] GetAttacksSkill()
    {
        return attacksSkill_;
    }

    public void SetDefendsSkill(int[] defendsSkill)
    {
        defendsSkill_ = defendsSkill;
    }

    public int[] GetDefendsSkill()
    {
        return defendsSkill_;
    }

    protected void ResetData()
    {
        // maxTurns, shouldWinCount, the skip and speed rights, extraDefendData and dropManager are
        // not cleared here; ParseData assigns all of them except maxTurns, which it sets only when
        // battleInfo is present.
        totalBattleCount_ = 1; // for status multiple times
        curMaxBattleTime_ = 120;
        curBattleCount_ = -1;
        attackIndex_ = 0;
        defendIndex_ = 0;
        battleSeed_ = 0;
        aiBattleSeed_ = 0;
        battleParam_ = null;

        battleJsonData_ = null;
        attacks_ = null;
        defends_ = null;
        attackTeamInfos_ = null;
        defendTeamInfos_ = null;
        timeOut_ = null;
        battleExtendInfo_ = null;  // for extend functions
        battleLogs_ = null; // for replay
        allBattleActions_ = new List<TBActionPlayer>();
        battleId_ = string.Empty;

        isVideo_ = false;
        isRevert_ = false;
        isAuto_ = true;
        speedUpIndex_ = 1;
        // With the default rates this sets speedRate_ to 1.7.
        speedRate_ = SPEED_RATE[speedUpIndex_];
    }
}
