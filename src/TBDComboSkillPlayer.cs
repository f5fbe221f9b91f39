/*
 * Plays a combo skill whose hits are driven by callbacks from the caster's model rather than by
 * the item list alone. Play registers OnComboAttack, reads the combo count, sets the animator's
 * combo parameter and then runs the base item sequence. Each callback starts the matching combo
 * item. When the base sequence ends, PostPlay waits until the last hit has been triggered and its
 * item has finished (at once when the event counts no hits). It then runs finishPlayer, calls the
 * complete callbacks, unregisters the callback and destroys the object.
 */
using System.Collections;
using UnityEngine;

public class TBDComboSkillPlayer : TBDSkillPlayer {
    public TBDSkillItemPlayer[] comboAttacks = new TBDSkillItemPlayer[4];
    public TBDSkillItemPlayer finishPlayer;
    private TBSkillEvent[] curComboEvents;
    private bool isCompleteCombo = false;
    public bool isTest = false;

    public int testCount = 4;
    protected TBDSkillItemPlayer curComboItem;
    private int comboCount = 4;
    private int curIndex = 1;
    public const string COMBO_CONDITION = "combo";

    /// <summary>
    /// 完成连击。
    /// </summary>
    protected override IEnumerator PostPlay() {
        while (true) {
            if (isCompleteCombo) {
                // Completion needs both the final hit and its item to have finished; a null item
                // counts as finished.
                if (curComboItem == null || (curComboItem != null && curComboItem.IsFinish())) { 
                    break;
                }
            }
            yield return 0;
        }
        /**********************连击完成添加技能********************************/
        yield return StartCoroutine(finishPlayer.Execute(this));
        isFinish_ = true;
        if (skillPlayerCompleteFunc != null) {
            skillPlayerCompleteFunc(skillEvent_);
        }
        cast_.GetModel().RemoveComboDelegate(OnComboAttack);
        Destroy(gameObject);
    }

    /// <summary>
    /// The combo attack for block.
    /// </summary>
    /// <param name="index">Index.</param>
    public void OnComboAttack(int index){
        curIndex = index;
        // Callbacks after the final hit or beyond the combo count are ignored. With comboCount 4,
        // index 4 marks the combo complete and index 5 is dropped.
        if (isCompleteCombo || comboCount < index) {
            return;
        }
        isCompleteCombo = (comboCount <= index);
        if (comboAttacks != null) {
            int length = comboAttacks.Length;
            if (length>0)
            {
                // Indices are 1-based. When comboCount exceeds the array length, the later hits
                // replay comboAttacks[0].
                curComboItem = index <= length ? comboAttacks[index - 1] : comboAttacks[0];
                if (curComboItem != null) {
                    StartCoroutine(curComboItem.Execute(this));
                }
            }
        }
    }

    public override IEnumerator Play() {
        cast_.GetModel().AddComboDelegate(OnComboAttack);
        comboCount = isTest ? testCount : skillEvent_.GetComboCount();
        isCompleteCombo = comboCount == 0;
        curComboEvents = new TBSkillEvent[comboCount];
        cast_.GetAnimAgent().GetAnimator().SetInteger(COMBO_CONDITION, comboCount);
        if (comboCount == 1) {
            curComboEvents[0] = skillEvent_.GetExtra("0");
            curComboEvents[0] = curComboEvents[0] == null ? skillEvent_ : curComboEvents[0];
        } else {
            for (int i = 0; i < comboCount; ++i) {
                curComboEvents[i] = skillEvent_.GetExtra(i.ToString());
            }
        }
        yield return StartCoroutine(base.Play());
    }
}
