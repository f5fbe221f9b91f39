/*
 * Runs a chain of battles for one session and holds the current TBLogicBattle, swapping in a new
 * one each time a next battle is set up. The constructor takes the shared TBBattleContext, reads
 * the recorded actions and builds the first battle from attack team 0 and defend team 0. After
 * each battle the caller reports its end with OnOneBattleEnd, asks HasNextBattle with the result
 * type, then calls InitNextBattle with the same type. A win carries the attacking team forward, a
 * tie brings in fresh teams for both sides, and any other result carries the defending team
 * forward.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

/// <summary>
/// 本库质量等不为逻辑计算服务自身使用
/// 专为战斗逻辑计算对外嗲用提供的接口
/// TBBattleSystem 拆分为 battle param,battle wrap,and battle
/// 
/// 本类的作用，在TBLogicBattle 内部提供一场战斗的之前的几个固定计算
/// 每执行一次Next就会替换掉TBLogcBattle 对象，并重新计算战斗结果
/// 唯一的参数 battle index
/// 收集每一场战斗的actionplayer
/// </summary>
public class TBLogicBattleWrap
{   
    //战斗的战斗逻辑结果集
    private JsonValue battleLogs_;

    /// <summary>
    /// Shared singleton context that supplies team data, battle parameters and recorded logs, and
    /// collects each finished battle's action player.
    /// </summary>
    private TBBattleContext context_;
    
    //当前战斗的次数，第一场从1开始
    private int curBattleCount_;

    //当前进攻方的index
    private int curAttackIndex_;

    //当前防守方的index
    private int curDefendIndex_;
    
    private bool isFinish_;

    /// <summary>
    /// The battle being run now, replaced by InitFirstBattle and by each successful InitNextBattle.
    /// </summary>
    private TBLogicBattle battle_;

    public TBLogicBattleWrap()
    {
        DoInit();
    }

    /// <summary>
    /// 重置,初始化战斗参数
    /// </summary>
    public void Reset()
    {
        // The counters go back to zero, so InitFirstBattle reads log entry 0 and leaves the count
        // at 1; battleLogs_ stays as it was.
        curBattleCount_ = 0;
        curAttackIndex_ = 0;
        curDefendIndex_ = 0;
        context_.UpdateBattleMaxTimeByIndex(0);
        InitFirstBattle();
    }

    /// <summary>
    /// 重置战斗视频
    /// </summary>
    public void ResetVideo()
    {
        curBattleCount_ = 0;
        curAttackIndex_ = 0;
        curDefendIndex_ = 0;
        context_.UpdateBattleMaxTimeByIndex(0);
        // Unlike Reset, replay turns auto mode off and reads actions from the recorded battle logs
        // instead of the actions data read in DoInit.
        context_.SetIsAuto(false);
        battleLogs_ = context_.GetBattleLogs();
        InitFirstBattle();
    }

    /// <summary>
    /// 获取当前是第几次战斗
    /// </summary>
    /// <returns>The current battle count.</returns>
    public int GetCurBattleCount()
    {
        return curBattleCount_;
    }

    /// <summary>
    /// 初始化动作脚本
    /// </summary>
    private void DoInit()
    {
        context_ = TBBattleContext.GetInstance();

        //初始化完成后创建，action player
        battleLogs_ = context_.GetActionsData();

        //进入战场，初始化数据
        InitFirstBattle();
    }

    /// <summary>
    /// 获取当前战斗逻辑结算对象
    /// </summary>
    /// <returns></returns>
    public TBLogicBattle GetCurrentBattle()
    {
        return battle_;
    }

    /// <summary>
    /// 用于判断是否可以执行下次战斗
    /// </summary>
    public bool HasNextBattle(int resultType)
    {
        bool flag = false;
        // A tied result is handled as a tie and a win as an attacker win, the same value IsWin
        // checks; anything else is handled as an attacker loss.
        if (resultType == TBBattleResult.tied)
        {
            flag = HasNextBattleByTied();
        }
        else if (resultType == TBBattleResult.win)
        {
            flag = HasNextBattleByAttackWin();
        }
        else
        {
            flag = HasNextBattleByAttackLose();
        }

        return flag;
    }

    /// <summary>
    /// 初始化下场战斗
    /// </summary>
    /// <returns><c>true</c>, if next battle was inited, <c>false</c> otherwise.</returns>
    public bool InitNextBattle(int resultType)
    {
        bool flag = false;
        if (resultType == TBBattleResult.tied)
        {
            flag = InitNextBattleByTied();
        }
        else if (resultType == TBBattleResult.win)
        {
            flag = InitNextBattle(true);
        }
        else
        {
            flag = InitNextBattle(false);
        }

        // The count only advances when a new battle was built, so a failed call leaves GetActions
        // pointing at the same log entry.
        if (flag)
        {
            curBattleCount_++;
        }

        return flag;

    }

    /// <summary>
    /// 记录单场战斗的actionplayer
    /// </summary>
    public void OnOneBattleEnd()
    {
        //记录actionplayer
        context_.AddActionPlayer(battle_.GetActionPlayer());

        //当前战斗完成，记录播放信息
        context_.UpdateBattleMaxTimeByIndex(curBattleCount_);
    }

    /// <summary>
    /// The winning side keeps its live TBLogicTeam and artifact, and only the beaten side's counter
    /// advances. index takes that counter's value after the increment, and the team data is looked
    /// up on the side opposite the winner.
    /// </summary>
    protected bool InitNextBattle(bool isAttack)
    {
        bool flag = false;

        int index = 0;
        TBLogicTeam team = null;
        TBLogicArtifactAgent art = null;
        if (isAttack)
        {
            index = ++curDefendIndex_;
            team = battle_.GetAttackTeam();
            art = battle_.GetArtifact(isAttack);
        }
        else
        {
            index = ++curAttackIndex_;
            team = battle_.GetDefendTeam();
            art = battle_.GetArtifact(isAttack);
        }

        JsonValue newTeamData = context_.GetTeamData(index, !isAttack);
        // With no team data at that index no battle is built, and battle_ keeps the finished one.
        if (newTeamData != null)
        {

            TBLogicBattle battle = new TBLogicBattle();
            battle.SetBattleParam(context_.GetBattleParam());

            battle.DoInitLogicBattle(newTeamData, team, art, !isAttack);
            battle.InitLogs(GetActions());
            battle_ = battle;

            flag = true;
        }

        return flag;
    }

    private bool InitNextBattleByTied()
    {
        bool flag = false;

        // Both counters advance even when one side has no data left, so a failed tie still moves
        // both indices on.
        curDefendIndex_++;
        curAttackIndex_++;
        JsonValue attackData = context_.GetAttackTeamData(curAttackIndex_);
        JsonValue defenData = context_.GetDefendTeamData(curDefendIndex_);

        // Bit 1 marks missing attack data and bit 2 missing defend data; a battle is only built
        // when both are present, that is when result is 0.
        int result = attackData == null ? 1 : 0;
        result |= (defenData == null) ? 2 : 0;


        if (result == 0)
        {
            battle_ = new TBLogicBattle();
            battle_.SetBattleParam(context_.GetBattleParam());
            battle_.DoInitLogicBattle(attackData, defenData);
            battle_.InitLogs(GetActions());

            flag = true;
        }

        return flag;
    }

    /// <summary>
    /// 判断当前是否可以进行下一场战斗，这是判断的是下一场防守
    /// </summary>
    /// <returns><c>true</c>, if break for attack win was ised, <c>false</c> otherwise.</returns>
    private bool HasNextBattleByAttackWin()
    {
        // Looks one defender past the current index, the team an attacker win would bring in.
        return context_.GetDefendTeamData(curDefendIndex_ + 1) != null;
    }

    private bool HasNextBattleByAttackLose()
    {
        return context_.GetAttackTeamData(curAttackIndex_ + 1) != null;
    }

    /// <summary>
    /// 判断进攻方是否获胜
    /// </summary>
    public int IsWin()
    {       
        return (battle_.GetBattleResult() == TBBattleResult.win) ? 1 : 0;
    }

    public int GetDeadNum()
    {
        return battle_.GetAttackDeadNum();
    }

    private bool HasNextBattleByTied()
    {
        // A tie replaces both teams, so both the next attacker and the next defender must exist.
        return HasNextBattleByAttackLose() && HasNextBattleByAttackWin();
    }

    private void InitFirstBattle()
    {
        // Actions are read while curBattleCount_ still holds its old value, so the first battle
        // uses log entry 0 and the count is then 1.
        context_.ClearActionPlayers();
        battle_ = new TBLogicBattle();
        battle_.SetBattleParam(context_.GetBattleParam());
        
        battle_.DoInitLogicBattle(context_.GetAttackTeamData(0), context_.GetDefendTeamData(0));
        battle_.InitLogs(GetActions());
        curBattleCount_++;

    }

    JsonValue GetActions()
    {
        JsonValue actions = null;
        // Uses log entry curBattleCount_, or a JsonNull when the log is null or too short, so
        // InitLogs always gets a value. Example: the third battle is read with curBattleCount_ at
        // 2 and needs a log of length 3 or more.
        if ((battleLogs_ != null) && ((battleLogs_.GetLength()) > curBattleCount_))
        {
            actions = battleLogs_.Get(curBattleCount_);
        }

        if (actions == null)
        {
            actions = new JsonNull();
        }
        return actions;
    }
}
