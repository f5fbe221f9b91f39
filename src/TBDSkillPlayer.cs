/*
 * Runs one skill instance. Init supplies the caster and skill event and must come before Play.
 * Play starts the item players one after another and triggers any attached skill, and PostPlay
 * marks completion, calls the registered complete callbacks and destroys the object. While
 * running, it tracks how much HP change is still to be shown, overall and per target, which item
 * players reduce with CutDownHp. Each instance counts itself in the player model from Awake to
 * OnDestroy and listens for SKILL_CAST_UI_EVENT, so final hits can pass attached extra events to
 * the model.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TBDSkillPlayer : MonoBehaviour, ISkillPlayer { 
    /// <summary>
    /// Replaced by the caster's DoAttack when an attached event exists; IsFinish waits for it.
    /// </summary>
    public TBDSkillPlayer attachSkillPlayer;
    public TBDSkillItemPlayer[] skillPlayers = new TBDSkillItemPlayer[0];
    protected TBDViewAgent cast_;
    protected TBSkillEvent skillEvent_;
    protected TBSkillEvent attachEvent_; //hold attach event
    protected bool isFinish_;
    protected bool isRunBackFinish_;
    /// <summary>
    /// Starts at the event's total HP offset and shrinks as hits are shown; remainHpMap_ does the
    /// same per target id.
    /// </summary>
    protected int remainHpOffset_;
    protected float skillSpeedRate_ = 1;
    protected Dictionary<int, int> remainHpMap_ = new Dictionary<int, int>();
    protected int effectLayer_;
    // for compatitable
    protected string[] extraKeys_ = new string[] { "hurtConvertCure", "reboundhurt", "vampire", "attachCure" };


    public virtual void Init(TBDViewAgent cast, TBSkillEvent skillEvent) {
        cast_ = cast;
        skillEvent_ = skillEvent;
        // The effect layer defaults to this object's layer until SetLayer changes it.
        effectLayer_ = gameObject.layer;
        attachEvent_ = skillEvent_.GetAttachEvent();
    }

    protected TBDDelegate.OnSkillEventDel skillPlayerCompleteFunc;

    void Awake() {
        TBDPlayerModel model = TBDPlayerModel.GetInstance();
        if (model != null) {
            model.AddSkillPlayerCount();//加特效计数
        }
        // Added in Awake and removed in OnDestroy, so a destroyed player stops receiving hits.
        EventNotificationCenter.GetInstance().AddListener<TBSkillEvent, TBEventInfo>("SKILL_CAST_UI_EVENT", OnUnderattack);
    }

    void OnDestroy() {
        TBDPlayerModel model = TBDPlayerModel.GetInstance();
        if (model != null) {
            model.SubSkillPlayerCount();//减特效计数
        }

        EventNotificationCenter.GetInstance().RemoveListener<TBSkillEvent, TBEventInfo>("SKILL_CAST_UI_EVENT", OnUnderattack);
    }

    private void OnUnderattack(TBSkillEvent skillEvent, TBEventInfo eventInfo) {
        if (skillEvent_ == null) return;
        // Only hits that belong to this skill's targets are handled.
        if (!skillEvent_.HasTargetSkillEvent(skillEvent)) {
            return;
        }
        foreach (string key in extraKeys_) {
            if (skillEvent.GetExtra(key) != null) {
                TBSkillEvent extraSkillEvent = skillEvent.GetExtra(key);
                TBDPlayerModel model = TBDPlayerModel.GetInstance();
                // Extras are delivered only on the final hit, even when several UI events arrive
                // for one target.
                if (eventInfo.isFinal && model != null) {
                    model.DoReceive(extraSkillEvent);
                }
            }
        }
    }

    public virtual IEnumerator Play() {
        // Artifact casters first reactivate the model and wait one second, unless this object's
        // name contains TBDSkillArtifactStart, in which case the wait is zero. After that, set-up
        // matches the normal path.
        if (cast_.IsArtifact())
        {
            float waitTime = 0;

            if (this.gameObject.name.Contains("TBDSkillArtifactStart"))
            {
                waitTime = 0;
            }else
            { waitTime = 1f; }
            cast_.GetModel().gameObject.SetActive(true);
            yield return new WaitForSeconds(waitTime);
            isFinish_ = false;
            isRunBackFinish_ = false;
            remainHpOffset_ = skillEvent_.GetHpOffset();
            foreach (TBSkillEvent curSkillEvent in skillEvent_.GetTargetDatas()) {
                remainHpMap_[curSkillEvent.GetTarget()] = curSkillEvent.GetHpOffset();
            }
            // Items run as a separate coroutine, so Play returns before the skill ends, and
            // callers poll IsFinish instead.
            StartCoroutine(PlaySkillItemPlayers());
            DoAttachSkillPlayer();
        }
        else 
        {
            isFinish_ = false;
            isRunBackFinish_ = false;
            remainHpOffset_ = skillEvent_.GetHpOffset();
            foreach (TBSkillEvent curSkillEvent in skillEvent_.GetTargetDatas())
            {
                remainHpMap_[curSkillEvent.GetTarget()] = curSkillEvent.GetHpOffset();
            }
            StartCoroutine(PlaySkillItemPlayers());
            DoAttachSkillPlayer();
            yield return 0;
        }
    }

    /// <summary>
    /// Does the same set-up as the normal Play path, without yielding.
    /// </summary>
    private void DelayPlay()
    {
        isFinish_ = false;
        isRunBackFinish_ = false;
        remainHpOffset_ = skillEvent_.GetHpOffset();
        foreach (TBSkillEvent curSkillEvent in skillEvent_.GetTargetDatas())
        {
            remainHpMap_[curSkillEvent.GetTarget()] = curSkillEvent.GetHpOffset();
        }
        StartCoroutine(PlaySkillItemPlayers());
        DoAttachSkillPlayer();
    }

    /// <summary>
    /// Cut down the hp with agentId.
    /// </summary>
    /// <param name="agentId">Agent identifier.</param>
    /// <param name="cutdown">Cutdown.</param>
    public void CutDownHp(int agentId, int cutdown) {
        // Unknown ids are ignored, so hits on agents outside the event's targets add no entries.
        if (remainHpMap_.ContainsKey(agentId)) {
            remainHpMap_[agentId] -= cutdown;
        }
    }

    /// <summary>
    /// Cuts down the hp.
    /// </summary>
    /// <param name="cutdown">Cutdown.</param>
    public void CutDownHp(int cutdown) {
        // Example: with a total of 100, CutDownHp(30) then CutDownHp(70) leaves 0.
        remainHpOffset_ -= cutdown;
    }

    /// <summary>
    /// Gets the remain hp offset.
    /// </summary>
    /// <returns>The remain hp offset.</returns>
    /// <param name="agentId">Agent identifier.</param>
    public int GetRemainHpOffset(int agentId) {
        if (remainHpMap_.ContainsKey(agentId)) {
            return remainHpMap_[agentId];
        }
        // Returns 0 for ids that are not targets.
        return 0;
    }

    public virtual int GetRemainHpOffset() {
        return remainHpOffset_;
    }

    /// <summary>
    /// Determines whether this instance is first change hp.
    /// </summary>
    /// <returns><c>true</c> if this instance is first change hp; otherwise, <c>false</c>.</returns>
    public bool IsFirstChangeHp() {
        if (skillEvent_ != null) {
            // Stays true until a CutDownHp(int) call changes the total; a cut of zero keeps it
            // true. It is also true when there is no event.
            return remainHpOffset_ == skillEvent_.GetHpOffset();
        }
        return true;
    }

    /// <summary>
    /// Determines whether this instance is finish.
    /// </summary>
    /// <returns><c>true</c> if this instance is finish; otherwise, <c>false</c>.</returns>
    public bool IsFinish()
    {
        // Once this skill is done, finishing also waits for the attached skill player. While it is
        // not done, the run-back flag alone makes this report finished.
        if (isFinish_ && attachSkillPlayer != null)
            return attachSkillPlayer.IsFinish();

        return isFinish_ || isRunBackFinish_;
    }

    /// <summary>
    /// Ignores both the attached player and the run-back flag.
    /// </summary>
    public bool IsAllFinish()
    {
        return isFinish_;
    }

    /// <summary>
    /// Gets the cast agent.
    /// </summary>
    /// <returns>The cast agent.</returns>
    public TBDViewAgent GetCastAgent() {
        return cast_;
    }

    /// <summary>
    /// Gets the cast identifier.
    /// </summary>
    /// <returns>The cast identifier.</returns>
    public int GetCastId() {
        if (cast_ != null) {
            return cast_.GetId();
        }
        // Returns -9 when there is no cast agent.
        return -9;
    }

    /// <summary>
    /// Gets the target point.
    /// </summary>
    /// <returns>The target point.</returns>
    /// <param name="isAoe">If set to <c>true</c> is aoe.</param>
    /// <param name="isPosition">If set to <c>true</c> is position.</param>
    public Vector3 GetTargetPoint(bool isAoe = false, bool isPosition = false) {
        var targetAgents = GetTargetAgents();
        // The first target agent's side and front flag choose the anchor; with no target agent
        // found, the cast point is given.
        if (targetAgents.Count == 0) return GetCastPoint(isAoe);
        TBDViewAgent targetAgent = targetAgents[0];
        // The event's own area flag or isAoe selects the team anchor; otherwise the target's
        // attack point is returned.
        if (skillEvent_.IsAoe() || isAoe) {
            GameObject teamAnchor;
            if (isPosition) {
                teamAnchor = TBViewBattleData.GetInstance().GetTeamAnchorPosition(targetAgent.IsAttack(), targetAgent.GetIsFront());
            } else {
                teamAnchor = TBViewBattleData.GetInstance().GetTeamAnchor(targetAgent.IsAttack());
            }
            return teamAnchor.transform.position;
        }
        return targetAgent.GetAttackPoint();
    }

    /// <summary>
    /// Gets the cast point.
    /// </summary>
    /// <returns>The cast point.</returns>
    /// <param name="isAoe">If set to <c>true</c> is aoe.</param>
    public Vector3 GetCastPoint(bool isAoe = false) {
        TBDViewAgent castAgent = GetCastAgent();
        // Same rule as GetTargetPoint, but using the caster's side and attack point.
        if (skillEvent_.IsAoe() || isAoe) {
            GameObject teamAnchor = TBViewBattleData.GetInstance().GetTeamAnchor(castAgent.IsAttack());
            return teamAnchor.transform.position;
        }
        return castAgent.GetAttackPoint();
    }

    /// <summary>
    /// Gets the target.
    /// </summary>
    /// <returns>The target.</returns>
    public TBDViewAgent GetTargetAgent() {
        return GetViewAgent(skillEvent_.GetTarget());
    }

    /// <summary>
    /// Gets the view agent.
    /// </summary>
    /// <returns>The view agent.</returns>
    /// <param name="id">Identifier.</param>
    public TBDViewAgent GetViewAgent(int id) {
        return TBViewBattleData.GetInstance().playerModel.GetViewAgent(id);
    }

    /// <summary>
    /// Gets the target agents.
    /// </summary>
    /// <returns>The target agents.</returns>
    public List<TBDViewAgent> GetTargetAgents() {
        List<TBDViewAgent> targets = new List<TBDViewAgent>();
        // Area events list every target data entry, and other events only the main target. Agents
        // that are not found are left out, so the list can be empty.
        if (skillEvent_.IsAoe()) {
            foreach (TBSkillEvent targetEvent in skillEvent_.GetTargetDatas()) {
                TBDViewAgent targetAgent = GetViewAgent(targetEvent.GetTarget());
                if (targetAgent != null) {
                    targets.Add(targetAgent);
                }
            }
        } else {
            TBDViewAgent targetAgent = GetViewAgent(skillEvent_.GetTarget());
            if (targetAgent != null) {
                targets.Add(targetAgent);
            }
        }
        return targets;
    }

    /// <summary>
    /// Determines whether this instance is main skill by name.
    /// </summary>
    /// <returns><c>true</c> if this instance is main skill by name; otherwise, <c>false</c>.</returns>
    public bool IsMainSkillByName() {
        // Unity appends (Clone) to instantiated objects, so this matches clones of prefabs whose
        // name ends in 9.
        return gameObject.name.EndsWith("9(Clone)");
    }

    /// <summary>
    /// Gets the skill event.
    /// </summary>
    /// <returns>The skill event.</returns>
    public virtual TBSkillEvent GetSkillEvent() {
        return skillEvent_;
    }

    /// <summary>
    /// 战斗播放速率与技能播放速率一致，以便所有动画特效在相同速率下运行，保证动画特效的连贯性
    /// </summary>
    /// <param name="skillSpeedRate">Skill speed rate.</param>
    public void SetSkillSpeedRate(float skillSpeedRate) {
        skillSpeedRate_ = skillSpeedRate;
    }

    /// <summary>
    /// 战斗播放速率与技能播放速率一致，以便所有动画特效在相同速率下运行，保证动画特效的连贯性
    /// </summary>
    public float GetSkillSpeedRate() {
        return skillSpeedRate_;
    }

    /// <summary>
    /// Sets the layer.
    /// </summary>
    /// <param name="layerName">Layer name.</param>
    public void SetLayer(string layerName) {
        // The change is broadcast as battle_change_layer, and later-spawned effects read the new
        // value through GetLayer.
        effectLayer_ = LayerMask.NameToLayer(layerName);
        EventNotificationCenter.GetInstance().Broadcast<int>("battle_change_layer", effectLayer_);
    }

    public int GetLayer() {
        return effectLayer_;
    }

    public void AddCompleteCallBack(TBDDelegate.OnSkillEventDel complete) {
        // Callbacks accumulate, and each is called once with the skill event in PostPlay.
        this.skillPlayerCompleteFunc += complete;
    }

    protected void BattleRunBack(float time) {
        // Sets the run-back flag, which makes IsFinish report true before the items end.
        isRunBackFinish_ = true;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame, so callbacks run while the object still
    /// exists.
    /// </summary>
    protected virtual IEnumerator PostPlay() {
        isFinish_ = true;
        if (skillPlayerCompleteFunc != null) {
            skillPlayerCompleteFunc(skillEvent_);
        }
        Destroy(gameObject);
        yield return 0;
    }

    /// <summary>
    /// Items run strictly in order, each awaited; any parallel work comes from container items such
    /// as TBDCombineItemPlayer.
    /// </summary>
    private IEnumerator PlaySkillItemPlayers() {
        foreach (TBDSkillItemPlayer skillItemPlayer in skillPlayers) {
            yield return StartCoroutine(skillItemPlayer.Execute(this));
        }

        yield return StartCoroutine(PostPlay());//仅当所有技能组件播放完毕后，技能特效才结束。
    }

    /// <summary>
    /// Does the attach skill player.
    /// </summary>
    protected void DoAttachSkillPlayer() {
        // Runs only when the event has an attached event. The returned player replaces
        // attachSkillPlayer so that IsFinish can follow it.
        if (attachEvent_ != null) {
            attachSkillPlayer = cast_.DoAttack(attachEvent_, attachSkillPlayer);
        }
    }
}
