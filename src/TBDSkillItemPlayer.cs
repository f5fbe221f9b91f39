/*
 * Base class for one step of a skill. Execute checks the cast condition against the skill event,
 * plays the audio clips on the caster after delayPlayAudio, waits delayTime, runs the subclass
 * ExecuteImpl and marks itself finished. Containers poll IsFinish to learn that state.
 * skillPlayer_ is stored first so subclasses and helpers can reach the skill player.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A skill consist of the effect, sound, animation behavior constituted.
/// </summary>
public class TBDSkillItemPlayer : MonoBehaviour {
    public float delayTime;
    public AudioClip[] audioClips = new AudioClip[0];
    public float soundVolumn = 1.0f;
    public float finishTime;
    public TBSkillItemCastCondition condition;
    public float delayPlayAudio;

    /// <summary>
    /// Starts true so an item that was never executed counts as finished.
    /// </summary>
    protected bool isFinish_ = true;
    /// <summary>
    /// if executeImmidiately is true then the function of ExecuteWhenEnable will be invoked when enable.
    /// On the contrary the function of Execute will be invoked when enable.
    /// At present only the function of Execute has called by TBDSkillPlayer.
    /// </summary>
    public bool executeWhenEnable_;
    public TBDSkillPlayer skillPlayer_;

    /// <summary>
    /// Gets the target.
    /// </summary>
    /// <returns>The target.</returns>
    /// <param name="skillEvent">Skill event.</param>
    protected TBDViewAgent GetTarget(TBSkillEvent skillEvent) {
        return TBViewBattleData.GetInstance().playerModel.GetViewAgent(skillEvent.GetTarget());
    }

    /// <summary>
    /// With executeWhenEnable_ set and a skill player assigned, activating the object starts
    /// Execute automatically.
    /// </summary>
    private void OnEnable() {
        if (skillPlayer_ != null && executeWhenEnable_) {
            StartCoroutine(Execute(skillPlayer_));
        }
    }

    public virtual void ExecuteWhenEnable(TBDSkillPlayer skillPlayer) {
        skillPlayer_ = skillPlayer;
        executeWhenEnable_ = true;
    }

    public IEnumerator Execute(TBDSkillPlayer skillPlayer) {
        isFinish_ = false;
        skillPlayer_ = skillPlayer;
        TBSkillEvent skillEvent = skillPlayer.GetSkillEvent();
        // A failed condition leaves isFinish_ true, so the step is skipped entirely, sounds
        // included. For example, castWhenCrit skips on a dodge or on any non-crit hit.
        if (condition == TBSkillItemCastCondition.castWhenHit) {
            if (skillEvent.IsDodge()) {
                isFinish_ = true; 
            }
        } else if (condition == TBSkillItemCastCondition.castWhenCrit) {
            if (skillEvent.IsDodge() || !skillEvent.IsCrit()) {
                isFinish_ = true;
            }
        }
        if (!isFinish_) {
            // Sound is started on the caster agent, so it runs apart from this component's own
            // coroutines.
            skillPlayer_.GetCastAgent().StartCoroutine(PlaySound(audioClips));
            // A negative delayTime skips the wait.
            if (delayTime >= 0) {
                yield return new WaitForSeconds(delayTime);
            }
            yield return StartCoroutine(ExecuteImpl(skillPlayer));
            isFinish_ = true;
            yield return 0;
        }
    }

    public virtual IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        yield return 0;
    }

    public virtual bool IsFinish() {
        return isFinish_;
    }

    /// <summary>
    /// Plaies the sound.
    /// </summary>
    /// <returns>The sound.</returns>
    /// <param name="acs">Acs.</param>
    protected IEnumerator PlaySound(AudioClip[] acs) {
        // All clips start together after the single delay.
        yield return new WaitForSeconds(delayPlayAudio);
        for (int i = 0; i < acs.Length; ++i) {
            AudioManager.GetInstance().PlaySound(acs[i]);
        }
    }
}
