/*
 * Swaps the caster's model by calling ChangePlayerObj with -1, then broadcasts the skill event as
 * change_model_for_suit and finishes after one frame.
 */
using System.Collections;
using UnityEngine;

public class TBDChangeModelPlayer : TBDSkillItemPlayer {

    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
    {
        TBDViewAgent cast = skillPlayer.GetCastAgent();
        cast.ChangePlayerObj(-1);
        EventNotificationCenter.GetInstance().Broadcast("change_model_for_suit", skillPlayer.GetSkillEvent());
        yield return 0;
    }


}
