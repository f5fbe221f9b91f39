/// <summary>
/// Replays skills sent by the in-game skill editor. The constructor subscribes OnCastSkill to
/// "event_skilleditor_cast_skill" and builds the battle context from the model's battle JSON, and
/// OnDestory removes that listener. Casts run as DoReceiveImpl coroutines on the model and are
/// skipped while isEffectPause_ is set.
/// </summary>
public class TBDSkillEditorPlayer: TBDBasePlayer
{
    public TBDSkillEditorPlayer(TBDPlayerModel model): base(model)
    {
        JsonValue battleJson = model_.GetBattleJson();
        EventNotificationCenter.GetInstance().AddListener<TBSkillEvent>("event_skilleditor_cast_skill", OnCastSkill);
        StartBattle(battleJson);
    }
    private void StartBattle(JsonValue json) {
        TBBattleContext.GetInstance().Create(json);    
    }
    public void DoReceive(TBSkillEvent tbEvent) {
        // Extra events go straight to the target's view agent instead of the coroutine replay.
        if (tbEvent.IsExtraEvent()) {
            TBDViewAgent viewAgent = model_.GetViewAgent(tbEvent.GetTarget()); 
            viewAgent.DoExtraPlay(tbEvent);   
        }else{
            UnityEngine.Debug.Log("build DoReceiveImpl ");
            model_.StartCoroutine(DoReceiveImpl(tbEvent));
        }
    }

    public override void OnDestory() {
        UnityEngine.Debug.Log("destory");
        EventNotificationCenter.GetInstance().RemoveListener<TBSkillEvent>("event_skilleditor_cast_skill", OnCastSkill);
    }

    void OnCastSkill(TBSkillEvent skillEvent) {
        if (!isEffectPause_) {
            UnityEngine.Debug.Log("build DoReceiveImpl ");
            model_.StartCoroutine(DoReceiveImpl(skillEvent));
        }
    }
}
