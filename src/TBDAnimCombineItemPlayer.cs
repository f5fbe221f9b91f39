/*
 * Skill step that plays an Animation on this object and drives the child skill steps below it.
 * Awake stops the clip and turns off every child step. ExecuteImpl then gives each child the skill
 * player through ExecuteWhenEnable, activates this object and plays the clip. After that it either
 * waits finishTime (manual) or loops until the clip has stopped and every active child reports
 * IsFinish. A battle_skill_terminal broadcast ends the loop early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDAnimCombineItemPlayer : TBDSkillItemPlayer {
    public bool manual;
    protected bool isTerminal = false;
	protected Animation mAnim;
	
	// Use this for initialization
	void Awake () {
        mAnim = gameObject.GetComponent<Animation>();
        // All child steps are turned off, inactive ones included; this object is skipped because
        // GetComponentsInChildren also returns it.
        mAnim.Stop();
        TBDSkillItemPlayer[] childItemPlayers = gameObject.GetComponentsInChildren<TBDSkillItemPlayer>(true);
        foreach (TBDSkillItemPlayer itemPlayer in childItemPlayers) {
            if (itemPlayer == this) {
                continue;
            }
            itemPlayer.gameObject.SetActive(false); 
        }
	}
	
	override public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
	{
        BJDebug.Log("the time is start for anim combine " + Time.time);
        isTerminal = false;
        // This list also contains this object, so it receives ExecuteWhenEnable as well.
        TBDSkillItemPlayer[] childItemPlayers = gameObject.GetComponentsInChildren<TBDSkillItemPlayer>(true);
        foreach (TBDSkillItemPlayer itemPlayer in childItemPlayers) {
            itemPlayer.ExecuteWhenEnable(skillPlayer);
        }
        gameObject.SetActive(true);
		mAnim.Play();
        EventNotificationCenter.GetInstance().Broadcast("battle_skill_item_player_start");
        // The terminal listener is added after the start broadcast and is removed when the wait or
        // loop ends, or at destroy.
        EventNotificationCenter.GetInstance().AddListener("battle_skill_terminal", TerminalPlay);
		if(manual)
		{
		    yield return new WaitForSeconds(finishTime);
		}
		else
		{
			float startTime = Time.time;
			while(!isTerminal)
			{
				yield return 1;
				if(!mAnim.isPlaying)
				{
					childItemPlayers = gameObject.GetComponentsInChildren<TBDSkillItemPlayer>(true);
					bool isFinish = true;
					foreach(TBDSkillItemPlayer itemPlayer in childItemPlayers)
					{
						// Null, inactive and self entries are skipped. A single unfinished active
						// child keeps the loop running for another frame.
						if(itemPlayer != null && itemPlayer != this && itemPlayer.gameObject.activeSelf && !itemPlayer.IsFinish())
						{
							isFinish = false;
							break;
						}
					}
					
					if(isFinish)
						isTerminal = true;
				}
				
			}
		}

        EventNotificationCenter.GetInstance().RemoveListener("battle_skill_terminal", TerminalPlay);
        
	}

	void OnDestroy()
	{
		EventNotificationCenter.GetInstance().RemoveListener("battle_skill_terminal", TerminalPlay);
	}

	void TerminalPlay()
	{
		// Stops the clip and ends the polling loop; in manual mode the full WaitForSeconds still
		// runs.
		mAnim.Stop();
		isTerminal = true;
	}
	
}
