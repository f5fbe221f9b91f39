/*
 * Runs its child item players one after another, awaiting each before the next starts.
 */
using System.Collections;
using UnityEngine;

public class TBDSkillSequencePlayer : TBDSkillItemPlayer {
    public TBDSkillItemPlayer[] players = new TBDSkillItemPlayer[0];

    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        foreach (TBDSkillItemPlayer player in players) {
            yield return StartCoroutine(player.Execute(skillPlayer));
        }
    }
}
