/*
 * Sets the caster animator's speed relative to the battle speed rate. One instance slows or speeds
 * the animator, and an instance with IsAniSpeedEnd restores the normal rate and update mode.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Sets the current character's animator activity rate
/// </summary>
public class TBDSkillAnimatorSpeedPlayer : TBDSkillItemPlayer
{
    public bool IsAniSpeedEnd = false;
    public float AnimatorSpeed = 0.66f;

    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        Animator ani = skillPlayer.GetCastAgent().GetAnimAgent().GetAnimator();
        var allSpeedRate = TBBattleContext.GetInstance().GetSpeedRate();
        if (IsAniSpeedEnd)
        {
            ani.updateMode = AnimatorUpdateMode.Normal;
            ani.speed = allSpeedRate;
        }
        else
        {
            // Unscaled time makes the animator ignore Time.timeScale. For example, AnimatorSpeed
            // 0.66 with a rate of 2 gives speed 1.32.
            ani.updateMode = AnimatorUpdateMode.UnscaledTime;
            ani.speed = AnimatorSpeed * allSpeedRate;
        }

        yield return 1;
    }

}
