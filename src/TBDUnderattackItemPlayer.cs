/*
 * Reports a skill step's hp change to the UI. With no eventName it walks the skill event, or each
 * target of an AOE event. A non-final step shows showPercent of a target's total offset and passes
 * that share to CutDownHp; a final step shows the remaining offset. Each target gets a
 * SKILL_CAST_UI_EVENT, suit attacks also send their negative damage total as TOTAL_HURT_UI_EVENT,
 * and a target's first change triggers SendHurtEvent. With eventName set, only the named extra
 * event is reported, with its full offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TBDUnderattackItemPlayer : TBDSkillItemPlayer
{
	public string eventName;//"hpOffset"
	public bool noTipWhenZero = false;
	[Tooltip("hp percent")]
	[Range(0f, 1f)]
	public float showPercent = 1f;
	public bool isFinal = true;
	public bool isDelay = true;

	public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
	{
		if (string.IsNullOrEmpty(eventName))
		{
			TBSkillEvent skillEvent = skillPlayer.GetSkillEvent();
			if(!skillEvent.IsAoe())
			{
				int totalHp = skillEvent.GetHpOffset();
				int hp = skillPlayer.GetRemainHpOffset();
				// Zero-offset events count as first only on the final step, where isFirst is
				// forced below, so their hurt event is sent from that step alone.
				bool isFirst = totalHp == 0 ? false : skillPlayer.IsFirstChangeHp();

				if(!isFinal)
				{
					// The cast truncates toward zero: a total of -105 with showPercent 0.3 gives
					// -31 (from -31.5).
					hp = (int)(totalHp * showPercent);
					skillPlayer.CutDownHp(hp);
				}
				else
				{
					if(totalHp == 0)
					{
						isFirst = true;
					}

					if(skillEvent.GetType() == TBEventType.suitAttack
					   ||skillEvent.GetType() == TBEventType.suitSkill)
					{
						int hurtHp = skillEvent.GetHpOffset();
						if(hurtHp < 0)
						{
							EventNotificationCenter.GetInstance().Broadcast("TOTAL_HURT_UI_EVENT", hurtHp);
						}
					}
				}
				TBEventInfo eventInfo = new TBEventInfo(hp, skillEvent.GetTarget(), showPercent, isFinal, noTipWhenZero, isDelay);
				EventNotificationCenter.GetInstance().Broadcast("SKILL_CAST_UI_EVENT", skillEvent, eventInfo);
				if(isFirst)
				{
					SendHurtEvent(skillEvent);
				}
			}
			else
			{
				if(skillEvent.GetType() == TBEventType.suitAttack
				   ||skillEvent.GetType() == TBEventType.suitSkill)
				{
					int hurtHp = 0;
					// Damage is summed only on a final step, so non-final AOE suit steps leave
					// hurtHp at 0 and send no total.
					foreach (TBSkillEvent preSkillEvent in skillEvent.GetTargetDatas())
					{
						if(isFinal)
						{
							hurtHp += preSkillEvent.GetHpOffset();
						}
					}
					if(hurtHp < 0)
					{
						EventNotificationCenter.GetInstance().Broadcast("TOTAL_HURT_UI_EVENT", hurtHp);
					}
				}

				foreach (TBSkillEvent preSkillEvent in skillEvent.GetTargetDatas())
				{
					int totalHp = preSkillEvent.GetHpOffset();
					int hp = skillPlayer.GetRemainHpOffset(preSkillEvent.GetTarget());
					// A target counts as first while its remaining offset still equals its total.
					bool isFirst = totalHp == 0 ? false : totalHp == hp;

					if(!isFinal)
					{
						hp = (int)(totalHp * showPercent);
						skillPlayer.CutDownHp(preSkillEvent.GetTarget(), hp);
					}
					else if(totalHp == 0)
					{
						isFirst = true;
					}
					TBEventInfo eventInfo = new TBEventInfo(hp, preSkillEvent.GetTarget(), showPercent, isFinal, noTipWhenZero, isDelay);
					EventNotificationCenter.GetInstance().Broadcast("SKILL_CAST_UI_EVENT", preSkillEvent, eventInfo);
					if(isFirst)
					{
						SendHurtEvent(preSkillEvent);
					}
				}
			}
		}
		else
		{
			TBSkillEvent extraEvent = skillPlayer.GetSkillEvent().GetExtra(eventName);
			if(extraEvent != null)
			{
				TBEventInfo eventInfo = new TBEventInfo(extraEvent.GetHpOffset(), extraEvent.GetTarget(), showPercent, isFinal, noTipWhenZero, isDelay);
				EventNotificationCenter.GetInstance().Broadcast("SKILL_CAST_UI_EVENT", extraEvent, eventInfo);
			}
		}
		yield return 0;
	}

	/// <summary>
	/// Only dodge, crit, block or immune results raise HURT_SKILL_EVENT; plain hits and a null
	/// event send nothing.
	/// </summary>
	protected void SendHurtEvent(TBSkillEvent skillEvent)
	{
		if(skillEvent != null)
		{
			if(skillEvent.IsDodge() || skillEvent.IsCrit() || skillEvent.IsBlockHurt() || skillEvent.IsImmune())
			{
				EventNotificationCenter.GetInstance().Broadcast("HURT_SKILL_EVENT", skillEvent);
			}
		}
	}
}
