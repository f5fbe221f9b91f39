/*
 * Holds an effect back until the caster's model reports a revive trigger, then plays it like a
 * normal effect item.
 */
using System.Collections;
using UnityEngine;

public class TBDDelayEffectItemPlayer : TBDEffectItemPlayer {

    protected float maxDelayTime = 5.0f;

    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        float curDelayTime = 0;
        float frameStart = 0;
        bool setPrevent = true;
        bool isTriggerRevive;
        while (true) {
            isTriggerRevive = skillPlayer.GetCastAgent().GetModel().IsTriggerRevive(true);
            if (isTriggerRevive) {
                break;
            }
            // Once more than three real seconds have passed, ReviveShow is called a single time,
            // and the loop keeps waiting for the trigger afterwards.
            if (curDelayTime > 3.0f && setPrevent)
            {
                setPrevent = false;
                skillPlayer.GetCastAgent().GetModel().ReviveShow();//预防不执行死亡代码
            }
            // Measured with realtimeSinceStartup, so the time scale does not stretch or shrink the
            // wait.
            frameStart = Time.realtimeSinceStartup;
            yield return new WaitForFixedUpdate();
            curDelayTime += (Time.realtimeSinceStartup - frameStart);
        }
        Debug.Log(" curDelayTime " + curDelayTime + "is flag " + isTriggerRevive);
        yield return base.ExecuteImpl(skillPlayer);
    }
}
