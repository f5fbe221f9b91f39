/*
 * Applies one combo hit's damage. It picks the named sub-event when present, subtracts its HP
 * offset from the skill player's remaining total, broadcasts it to the UI with a TBEventInfo, and
 * raises a hurt event for special outcomes.
 */
using System.Collections;
using UnityEngine;

public class TBDComboUnderattackItemPlayer : TBDSkillItemPlayer {
    public string eventName;
    public bool isDelay = true;

    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        TBSkillEvent skillEvent = skillPlayer.GetSkillEvent();
        TBSkillEvent subEvent = skillEvent.GetExtra(eventName);
        // Falls back to the whole skill event when eventName has no matching extra.
        skillEvent = subEvent == null ? skillEvent : subEvent;
        int totalHp = skillEvent.GetHpOffset(); 
        skillPlayer.CutDownHp(totalHp);

        TBEventInfo eventInfo = new TBEventInfo(totalHp, skillEvent.GetTarget(), 1.0f, true, true, isDelay);
        EventNotificationCenter.GetInstance().Broadcast<TBSkillEvent, TBEventInfo>("SKILL_CAST_UI_EVENT", skillEvent, eventInfo);
        SendHurtEvent(skillEvent);
        yield return 0;
    }

    protected void SendHurtEvent(TBSkillEvent skillEvent){
        if (skillEvent != null) {
            // Only dodge, crit, blocked or immune hits raise HURT_SKILL_EVENT; plain hits do not.
            if (skillEvent.IsDodge() || skillEvent.IsCrit() || skillEvent.IsBlockHurt() || skillEvent.IsImmune()) {
                EventNotificationCenter.GetInstance().Broadcast("HURT_SKILL_EVENT", skillEvent);
            }
        }
    }
}
