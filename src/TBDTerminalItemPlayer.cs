/*
 * Broadcasts battle_skill_terminal unless the skill event carries an extra event named eventName,
 * in which case nothing is sent.
 */
using UnityEngine;
using System.Collections;

public class TBDTerminalItemPlayer : TBDSkillItemPlayer
{
	public string eventName;//"DEAD_MIN_HP_EVENT"

	public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
	{
		TBSkillEvent extraEvent = skillPlayer.GetSkillEvent().GetExtra(eventName);
		if(extraEvent == null)
		{
			EventNotificationCenter.GetInstance().Broadcast("battle_skill_terminal");

		}
		yield return 0;
	}

}
