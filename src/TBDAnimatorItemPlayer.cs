/*
 * Skill step that fires animTrigger on the anim agent of the caster or of every target, then waits
 * finishTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDAnimatorItemPlayer : TBDSkillItemPlayer {

    public TBBattleAnimTrigger animTrigger;
    public bool isCast = true;

	override public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
    {
        if (skillPlayer == null) {
            yield break;
        }
        // When isCast is false, the caster list is replaced by the target list, so the two are
        // never combined.
        List<TBDViewAgent> agents = new List<TBDViewAgent>();
        agents.Add(skillPlayer.GetCastAgent());
        if (!isCast) {
            agents = skillPlayer.GetTargetAgents();
        }
        foreach (TBDViewAgent perAgent in agents) {
            if (perAgent == null) {
                Debug.Log("perAgent is null");
                continue;
            }
            // Agents that are null or have no anim agent are logged and skipped.
            BattleAnimAgent animAgent = perAgent.GetAnimAgent();
            if (animAgent == null) {
                Debug.Log("BattleAnimAgent is null");
                continue;
            }
            animAgent.Triggle(this.animTrigger.ToString());
			// For the attacked trigger, the agent also receives OnAnimAttacked.
			if (this.animTrigger.ToString() == TBBattleAnimTrigger.attacked.ToString()) {
				perAgent.OnAnimAttacked();
			}
        }
        yield return new WaitForSeconds(this.finishTime);
	}
}
