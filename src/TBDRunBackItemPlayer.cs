/*
 * Moves the caster's moveObj back to the caster's own transform position over a fixed 0.225
 * seconds with a HOTween position tween. It plays the run trigger on the way and the stand trigger
 * on arrival.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Pet character run back to original position.
/// </summary>
public class TBDRunBackItemPlayer : TBDSkillItemPlayer {

    public TBBattleAnimTrigger runAnimTrigger;
    public float speed = 0.5f;
    public bool isNoTurnTo;
    /// <summary>
    /// Act.
    /// </summary>
    /// <param name="skillPlayer"></param>
    /// <returns></returns>
    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        TBDViewAgent cast = skillPlayer.GetCastAgent();
        // Overwrites the inspector finishTime on every run.
        finishTime = 0.225f;
        Vector3 curPoint = cast.transform.position;
        GameObject castObj = cast.moveObj;

        if (!isNoTurnTo) {
            // The vector from moveObj to the home position sets the facing, and after arriving
            // TurnToTeam restores team facing. Both steps are skipped when isNoTurnTo is set.
            Vector3 toTarget = curPoint - castObj.transform.position;
            cast.SetForward(toTarget);
        }

        cast.GetAnimAgent().Triggle(runAnimTrigger.ToString());

        // The tween is not awaited directly; waiting finishTime matches its duration before the
        // stand trigger.
        HOTween.To(castObj.transform, finishTime, new TweenParms().Prop("position", curPoint)).Play();
        yield return new WaitForSeconds(finishTime);
        cast.GetAnimAgent().Triggle(TBBattleAnimTrigger.stand.ToString());
        if (!isNoTurnTo) {
            cast.TurnToTeam();
        }
    }
}
