/*
 * Sets the battle's skill speed rate and copies the context's resulting speed into Time.timeScale;
 * with isGuide set, this happens only for guide skill events.
 */
using UnityEngine;
using System.Collections;

public class TBDSpeedItemPlayer : TBDSkillItemPlayer
{
	public bool isGuide = false;
	public float speedRate = 1f;

	public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
	{
		bool doIt = !isGuide;
		if(isGuide)
		{
			doIt = skillPlayer.GetSkillEvent().IsGuide();
		}
		if(doIt)
		{
			TBBattleContext.GetInstance().SetSkillSpeedRate(speedRate);
			Time.timeScale = TBBattleContext.GetInstance().GetSpeedRate();
		}
		yield return 0;
	}

}
