using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using BattleUI;
using SystemDelegate;

public class TBDPreviewPlayer : TBDBasePlayer
{
    public const string BEFORE_KEY = "beforeState";
    public const string AFTER_KEY = "afterState";
    protected const int DEFAULT_DEFEND_MODEL_ID = 70009;
    protected const int DEFAULT_ATTACK_MODEL_ID = 70019;

    /// <summary>
    /// Maps agent id to its view agent. Ids are heroId for the caster, 1 upward for filler
    /// attackers and 100 plus the slot for defenders; the map is cleared on every rebuild.
    /// </summary>
    protected Dictionary<int, TBDViewAgent> allAgents = new Dictionary<int, TBDViewAgent>();
    protected TBDPreviewController mPreviewController;
    protected SkillPreviewEvent pSkillEvent;
    protected string beforeState;
    protected string afterState;
    /// <summary>
    /// heroId is the id given to the caster and written as the cast id on every replayed event.
    /// heroPos is the caster's slot, which the attacker filler skips.
    /// </summary>
    protected int heroId;
    protected int heroPos = 2;
    protected List<int> attackIds = new List<int>();
    protected List<int> defendIds = new List<int>();
    /// <summary>
    /// Filler ids not already named as targets, handed out in order by ResetId through the two
    /// cursors below.
    /// </summary>
    protected int[] attackIdArray;
    protected int[] defendIdArray;
    protected int curAckReplayIndex;
    protected int curDefReplayIndex;

    public TBDPreviewPlayer(TBDPlayerModel model) : base(model)
    {
        // Time.timeScale is global, so it also shortens the WaitForSeconds in OnBeforeTargetState.
        Time.timeScale = 1.7f;
        StartBattle(SkillPreviewManager.GetInstance().GetCurPSkillEvent());
    }

    protected void StartBattle(SkillPreviewEvent pEvent)
    {
        pSkillEvent = pEvent;
        InitAgents();
        // OnSkillCast becomes the cast callback; Next is registered with true and Prev with false.
        mPreviewController = TBDPreviewController.Create(pEvent, OnSkillCast);
        mPreviewController.AddDelegate(Next, true);
        mPreviewController.AddDelegate(Prev, false);
    }

    protected void OnSkillCast(TBSkillEvent skillEvent)
    {
        JsonValue jsonData = skillEvent.GetData();
        // Missing keys give empty strings, which make the before and after steps do nothing.
        beforeState = JsonUtility.GetString(jsonData, TBDPreviewPlayer.BEFORE_KEY, string.Empty);
        afterState = JsonUtility.GetString(jsonData, TBDPreviewPlayer.AFTER_KEY, string.Empty);
        model_.StartCoroutine(CastSkill(skillEvent));
    }

    protected IEnumerator CastSkill(TBSkillEvent skillEvent)
    {
        // GetTarget must run before DoReceiveImpl because it rewrites the event's cast id, targets
        // and hp offsets that the replay then uses.
        List<TBDViewAgent> targets = GetTarget(skillEvent);
        mPreviewController.SetActive(false);
        yield return OnBeforeTargetState(targets);
        yield return model_.StartCoroutine(DoReceiveImpl(skillEvent));
        OnAfterTargetState(targets);
        mPreviewController.SetActive(true);
    }

    /// <summary>
    /// Only the default branch exists, so any initType builds the caster first, then the defenders.
    /// </summary>
    protected void InitAgents(int initType = 0)
    {
        switch (initType)
        {
            default:
                CreateCastAgent();
                CreateTargetAgent();
                break;
        }
    }

    protected void CreateCastAgent()
    {
        attackIds.Clear();
        AgentInfo agentInfo = null;
        AgentProxy agentProxy = null;
        // Each character of attackPos stands for one slot; any character other than '0' in slots 0
        // to 5 marks an occupied attacker slot.
        String attackPos = pSkillEvent.GetAttackPos();
        agentInfo = new AgentInfo(pSkillEvent.GetId(), 3000, pSkillEvent.GetNature());
        agentProxy = new AgentProxy(heroId, heroPos, agentInfo, true);
        TBDViewAgent viewAgent = TBDViewAgent.Create(agentProxy);
        model_.AddMember(viewAgent);
        allAgents[agentProxy.GetAgentId()] = viewAgent;
        // Filler attackers get consecutive ids regardless of slot. For example, attackPos "110100"
        // with heroPos 2 gives ids 1, 2 and 3 at slots 0, 1 and 3.
        int replayId = 1;
        for (int i = 0; i < attackPos.Length && i < 6; i++)
        {
            if (i != heroPos && attackPos[i] != '0')
            {
                attackIds.Add(replayId);
                agentInfo = new AgentInfo(DEFAULT_ATTACK_MODEL_ID, 5000000, 2);
                agentProxy = new AgentProxy(replayId, i, agentInfo, true);
                viewAgent = TBDViewAgent.Create(agentProxy);
                model_.AddMember(viewAgent);
                allAgents[agentProxy.GetAgentId()] = viewAgent;
                replayId++;
            }
        }
    }

    protected void CreateTargetAgent()
    {
        defendIds.Clear();
        AgentInfo agentInfo = null;
        AgentProxy agentProxy = null;
        String defendPos = pSkillEvent.GetDefendPos();
        for (int i = 0; i < defendPos.Length && i < 6; i++)
        {
            if (defendPos[i] != '0')
            {
                // Defender ids are 100 plus the slot, so "010010" gives 101 and 104. ResetId
                // treats any id of 100 or more as a defender.
                int replayId = 100 + i;
                defendIds.Add(replayId);
                agentInfo = new AgentInfo(DEFAULT_DEFEND_MODEL_ID, 50000000, 1);
                agentProxy = new AgentProxy(replayId, i, agentInfo, false);
                TBDViewAgent viewAgent = TBDViewAgent.Create(agentProxy);
                model_.AddMember(viewAgent);
                allAgents[agentProxy.GetAgentId()] = viewAgent;
            }
        }
    }

    protected void Next()
    {
        // Only the event and the agents are replaced; the controller and its callbacks stay.
        pSkillEvent = pSkillEvent.GetNextPSkillEvent();
        DestroyAgent();
        InitAgents();
    }

    protected void Prev()
    {
        pSkillEvent = pSkillEvent.GetPrePSkillEvent();
        DestroyAgent();
        InitAgents();
    }

    protected void DestroyAgent()
    {
        allAgents.Clear();
        model_.DestroyMembers(true);
        model_.DestroyMembers(false);
    }

    protected IEnumerator OnBeforeTargetState(List<TBDViewAgent> targets)
    {
        // Every agent is reset first so states from the previous cast don't carry over.
        foreach (TBDViewAgent viewAgent in allAgents.Values)
        {
            viewAgent.ResetState();
        }
        if (!String.IsNullOrEmpty(beforeState) && targets != null && targets.Count > 0)
        {
            JsonValue jsonData = ParseState(beforeState);
            foreach (TBDViewAgent target in targets)
            {
                // The state JSON maps an agent id string to an int. A missing key gives -2 and
                // leaves the agent alone, -1 kills it, and any other value is mounted as a buff.
                // For example, with {"101":-1,"104":7}, agent 101 dies and 104 gets buff 7.
                int state = JsonUtility.GetInt(jsonData, target.GetId().ToString(), -2);
                switch (state)
                {
                    case -2:
                        break;
                    case -1:
                        target.DoDie(null);
                        break;
                    default:
                        target.DoBuffMount(state, TBEventType.buffMount);
                        break;
                }
            }
            // The wait happens only when states were applied, so they are visible before the cast
            // plays.
            yield return new WaitForSeconds(0.5f);
        }
        yield return null;
    }

    protected void OnAfterTargetState(List<TBDViewAgent> targets)
    {
        // Same mapping as the before step, but with no reset and no wait.
        if (!String.IsNullOrEmpty(afterState) && targets != null && targets.Count > 0)
        {
            JsonValue jsonData = ParseState(afterState);
            foreach (TBDViewAgent target in targets)
            {
                int state = JsonUtility.GetInt(jsonData, target.GetId().ToString(), -2);
                switch (state)
                {
                    case -2:
                        break;
                    case -1:
                        target.DoDie(null);
                        break;
                    default:
                        target.DoBuffMount(state, TBEventType.buffMount);
                        break;
                }
            }
        }
    }

    protected List<TBDViewAgent> GetTarget(TBSkillEvent skillEvent)
    {
        // The cursors restart on each cast, so every cast hands out the remaining filler ids from
        // the beginning.
        curAckReplayIndex = 0;
        curDefReplayIndex = 0;
        int[] targetIds = GetTargetIds(skillEvent);
        // Filler ids that the event already targets are removed, so a redirected target never
        // lands on one of them. For example, defendIds [101,104] with target 101 gives [104].
        attackIdArray = FilterNoSetIds(attackIds.ToArray(), targetIds);
        defendIdArray = FilterNoSetIds(defendIds.ToArray(), targetIds);
        List<TBDViewAgent> targets = new List<TBDViewAgent>();
        if (skillEvent != null)
        {
            if (!skillEvent.IsAoe())
            {
                // ResetId depends on the arrays built above, so it must run after them; the target is
                // looked up once it has been redirected.
                ResetId(skillEvent);
                int targetId = skillEvent.GetTarget();
                if (allAgents.ContainsKey(targetId))
                {
                    targets.Add(allAgents[targetId]);
                }
                int hpOffset = skillEvent.GetHpOffset();
                // A non-zero offset keeps only its sign and becomes a fixed value. A positive
                // single-target offset uses a different constant than the AOE branch.
                if (hpOffset != 0)
                {
                    hpOffset = hpOffset > 0 ? 1314 : -6;
                }
                skillEvent.SetHpOffset(hpOffset);
            }
            else
            {
                List<TBSkillEvent> targetEvents = skillEvent.GetTargetDatas();
                foreach (TBSkillEvent tEvent in targetEvents)
                {
                    ResetId(tEvent);
                    int targetId = tEvent.GetTarget();
                    if (allAgents.ContainsKey(targetId))
                    {
                        targets.Add(allAgents[targetId]);
                    }
                    int hpOffset = tEvent.GetHpOffset();
                    if (hpOffset != 0)
                    {
                        hpOffset = hpOffset > 0 ? 1 : -6;
                    }
                    tEvent.SetHpOffset(hpOffset);
                }
            }
        }
        return targets;
    }

    protected void ResetId(TBSkillEvent skillEvent)
    {
        // The cast id is always replaced by heroId. The original value is kept only to detect a
        // self-target.
        int attackId = skillEvent.GetCastId();
        skillEvent.SetCastId(heroId);
        int targetId = skillEvent.GetTarget();
        if (targetId >= 100)
        {
            // This is the next unused defender id, or -1 when the array is null or used up.
            int replayId = defendIdArray == null ? -1 : curDefReplayIndex < defendIdArray.Length ? defendIdArray[curDefReplayIndex] : -1;
            curDefReplayIndex = ResetId(skillEvent, targetId, replayId) ? curDefReplayIndex + 1 : curDefReplayIndex;
        }
        else
        {
            if (attackId == targetId)
            {
                skillEvent.SetTarget(heroId);
            }
            else
            {
                // This is the next unused attacker id, or -1 when the array is null or used up.
                int replayId = attackIdArray == null ? -1 : curAckReplayIndex < attackIdArray.Length ? attackIdArray[curAckReplayIndex] : -1;
                curAckReplayIndex = ResetId(skillEvent, targetId, replayId) ? curAckReplayIndex + 1 : curAckReplayIndex;
            }
        }
    }

    /// <summary>
    /// Retargets only when targetId is not an existing agent and a replacement is given, and
    /// returns true so the caller advances its cursor. For example, with target 102 absent and
    /// defendIdArray [104], the target becomes 104; a second missing target then gets -1 and stays
    /// as it is.
    /// </summary>
    protected bool ResetId(TBSkillEvent skillEvent, int targetId, int replayId = -1)
    {
        bool isReset = false;
        if (!allAgents.ContainsKey(targetId) && replayId != -1)
        {
            skillEvent.SetTarget(replayId);
            isReset = true;
        }
        return isReset;
    }

    protected JsonValue ParseState(String data)
    {
        return JsonUtility.ToObjectFromJS(data);
    }

    /// <summary>
    /// Collects the raw target ids before any redirection: one for a single target, or one per
    /// sub-event for AOE.
    /// </summary>
    public int[] GetTargetIds(TBSkillEvent skillEvent)
    {
        int[] ids = null;
        if (skillEvent.IsAoe())
        {
            List<TBSkillEvent> targets = skillEvent.GetTargetDatas();
            ids = new int[targets.Count];
            for (int i = 0; i < targets.Count; i++)
            {
                ids[i] = targets[i].GetTarget();
            }
        }
        else
        {
            ids = new int[1];
            ids[0] = skillEvent.GetTarget();
        }
        return ids;
    }

    /// <summary>
    /// Removes each target id from a copy of data. Remove drops only the first match, ids absent
    /// from data are ignored, and data itself is unchanged.
    /// </summary>
    public int[] FilterNoSetIds(int[] data, int[] taregets)
    {
        List<int> sourceIds = new List<int>(data);
        for (int i = 0; i < taregets.Length; i++)
        {
            if (sourceIds.Contains(taregets[i]))
            {
                sourceIds.Remove(taregets[i]);
            }
        }
        return sourceIds.ToArray();
    }
}
