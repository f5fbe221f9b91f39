/*
 * Moves the caster's moveObj to the caster team's anchor over finishTime with a HOTween tween,
 * optionally playing a run trigger first. GetCastPoint(true) always takes the anchor branch,
 * whatever the event's area flag.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

public class TBDRunToCenterItemPlayer : TBDSkillItemPlayer {

    public TBBattleAnimTrigger runAnimTrigger;
    
    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        TBDViewAgent cast = skillPlayer.GetCastAgent();
        // The value none skips the trigger and leaves the current animation playing.
        if (runAnimTrigger != TBBattleAnimTrigger.none) {
            cast.GetAnimAgent().Triggle(runAnimTrigger.ToString());
        }

        GameObject castObj = cast.moveObj;
        Vector3 targetPoint = skillPlayer.GetCastPoint(true);
        HOTween.To(castObj.transform, finishTime, new TweenParms().Prop("position", targetPoint)).Play();
        yield return new WaitForSeconds(finishTime);
    }
}
