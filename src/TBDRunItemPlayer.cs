/*
 * Runs the caster's moveObj toward the skill's target point with a 0.325-second HOTween move,
 * stopping dis1 units short along the caster's facing.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class TBDRunItemPlayer : TBDSkillItemPlayer {

    public bool isAoe;
    public bool isPosition;
    public bool isTurn = true;
    public float dis1 = 1.0f;
    public TBBattleAnimTrigger runAnimTrigger;
    public float speed = 0.5f;

    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        TBDViewAgent cast = skillPlayer.GetCastAgent();
        finishTime = 0.325f;
        if (runAnimTrigger != TBBattleAnimTrigger.none) {
            cast.GetAnimAgent().Triggle(runAnimTrigger.ToString());
        }

        GameObject castObj = cast.moveObj;
        // The point is a team anchor for area skills or when isAoe is set, and otherwise the
        // single target's attack point. isPosition picks the positional anchor variant.
        Vector3 targetPoint = skillPlayer.GetTargetPoint(isAoe, isPosition);
        if (isTurn) {
            Vector3 toTarget = (targetPoint - castObj.transform.position);
            toTarget.Normalize();
            cast.SetForward(toTarget);
        }
        // With isTurn false, the old forward is used for the offset. For example, dis1 1 with
        // forward (1,0,0) stops at the target minus (1,0,0).
        Vector3 targetPos = targetPoint - cast.GetForward(true) * dis1;
        HOTween.To(castObj.transform, finishTime, new TweenParms().Prop("position", targetPos)).Play();
        yield return new WaitForSeconds(finishTime);
    }
}
