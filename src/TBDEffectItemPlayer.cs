/*
 * Spawns the preEffect prefab for a skill in one of two ways. It places it once at the effect
 * anchor of the relevant team, or once under a named mount point on each chosen agent. The agents
 * are the caster or, when isCast is false, the skill's targets. Each spawned object gets
 * EffectDelayActive and TBLayerChangeProp components plus the skill player's layer, and the item
 * then waits finishTime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Build effects for battle.
/// </summary>
public class TBDEffectItemPlayer : TBDSkillItemPlayer {
    public GameObject preEffect;
    public bool isInside;
    public bool isCast = true;
    public string mountKey;
    public float disWhenCenter;

    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        // Stored before anything else because SetLayer reads the layer from skillPlayer_.
        skillPlayer_ = skillPlayer;
        var agents = new List<TBDViewAgent>();
        agents.Add(skillPlayer.GetCastAgent());
        // Target agents come from GetTargetAgents, which leaves out targets whose view agent is
        // not found.
        if (!isCast) {
            agents =  skillPlayer.GetTargetAgents();
        }
        // Only the first agent's side picks the anchor, so with no agent there is no effect. The
        // effect sits disWhenCenter units behind the anchor along that agent's forward; for
        // example, forward (0,0,1) with 2 gives the anchor minus (0,0,2).
        if (isInside && agents.Count > 0) {
            GameObject teamAnchor = TBViewBattleData.GetInstance().GetTeamAnchorForEffect(agents[0].IsAttack());
            var effectPos = teamAnchor.transform.position - agents[0].GetForward(true)* disWhenCenter;
            GameObject effectObj = NGUITools.AddChild(teamAnchor, preEffect);
            effectObj.SetActive(true);
            effectObj.AddComponent<EffectDelayActive>();
            effectObj.transform.position = effectPos;
            SetLayer(effectObj);
            MountAnimProp(effectObj, skillPlayer);
        } else {
            foreach (TBDViewAgent perAgent in agents) {
                GameObject mountObj = perAgent.GetMountEffectObj(mountKey);
                // Agents without the mount key are logged and skipped, so one missing mount does
                // not stop the others.
                if (mountObj == null) {
                    BJDebug.LogCR("mount obj is null could not find " + mountKey);
                    continue;
                }
                if (preEffect != null) {
                    GameObject effectObj = NGUITools.AddChild(mountObj, preEffect);
                    effectObj.SetActive(true);
                    effectObj.AddComponent<EffectDelayActive>();
                    SetLayer(effectObj);
                    MountAnimProp(effectObj, skillPlayer);
                }
            }
        }
        yield return new WaitForSeconds(finishTime);
    }

    /// <summary>
    /// Sets the layer.
    /// </summary>
    /// <param name="effectObj">Effect object.</param>
    private void SetLayer(GameObject effectObj) {
        // Both the object and all its children get the layer, so nested particle or mesh parts
        // render with the same camera.
        int layer = skillPlayer_.GetLayer();
        effectObj.layer = layer;
        NGUITools.SetChildLayer(effectObj.transform, layer);
    }

    /// <summary>
    /// For anim prop.
    /// </summary>
    /// <param name="effectObj">Effect object.</param>
    protected void MountAnimProp(GameObject effectObj, TBDSkillPlayer skillPlayer) {
        effectObj.AddComponent<TBLayerChangeProp>();
    }
}
