/*
 * Turns the caster. Normally it faces the caster instantly along the normalized direction to the
 * target point. With isReconvert it tweens the player object's transform forward to
 * cast.GetForward(false) over finishTime. In both cases the step lasts finishTime.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class TBDTurnToItemPlayer : TBDSkillItemPlayer {
	public TBBattleAnimTrigger runAnimTrigger;
	public bool isAoe = false;
	public bool isReconvert = false;

	public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
	{
		TBDViewAgent cast = skillPlayer.GetCastAgent();
		GameObject castObj = cast.moveObj;
		Vector3 targetPoint = skillPlayer.GetTargetPoint(isAoe, false);
		Vector3 toTarget = targetPoint - castObj.transform.position;
		toTarget.Normalize();
		if(isReconvert)
		{
			HandleReconvert(cast.GetPlayerObj().transform, cast.GetForward(false));
		}
		else
		{
			cast.SetForward(toTarget);
		}
		yield return new WaitForSeconds(finishTime);
	}

	/// <summary>
	/// HOTween sets the property named "forward" on the object it is given, so target must expose a
	/// settable forward, as Transform does.
	/// </summary>
	protected void HandleReconvert(System.Object target, Vector3 toTarget)
	{
		TweenParms tween = new TweenParms().Prop("forward", toTarget);
        HOTween.To(target, finishTime, tween).Play();
	}

}
