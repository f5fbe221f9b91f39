/*
 * Runs several item players side by side and finishes either after a fixed finishTime or once
 * every child reports finished. Each child is activated and started as its own coroutine on this
 * component, so the children's lifetimes are tied to this object.
 */
using System.Collections;
using UnityEngine;

public class TBDCombineItemPlayer : TBDSkillItemPlayer {
    public TBDSkillItemPlayer[] players = new TBDSkillItemPlayer[0];
    public bool isUseTimeToFinish = true;

    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        foreach (TBDSkillItemPlayer player in players) {
            if (player == null) {
                BJDebug.Log("has an null item player. plaease remove");
                continue;
            }
            player.gameObject.SetActive(true);
            // Started without yielding, so all children begin in the same frame.
            StartCoroutine(player.Execute(skillPlayer));
        }
        

        if (isUseTimeToFinish) {
            yield return new WaitForSeconds(finishTime);
        } else {
            // Polls once a frame. Null entries are skipped, so an array holding only nulls
            // finishes after the first frame.
            while (true) {
                yield return 1;
                bool isFinish = true;
                foreach (TBDSkillItemPlayer player in players) {
                    if (player == null) {
                        continue;
                    }
                    if (!player.IsFinish()) {
                        isFinish = false;
                        break;
                    }
                }
                if (isFinish) {
                    BJDebug.Log("the time is finish for combine " + Time.time);
                    yield break;
                }
            }
        }
        BJDebug.Log("the time is finish for combine " + Time.time);
    }
}
