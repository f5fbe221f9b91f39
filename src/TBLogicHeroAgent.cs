/*
 * Hero agent with an optional alternate form. When its info has a suit skill, the constructor
 * clones the agent as suitAgent_, gives the clone info built from the suit data and its own
 * skills, and switches between the forms with Convert. realAgent_ points at whichever form is
 * active, and Convert carries the HP share across so each form stays at the same percentage of its
 * own max HP. Next-battle resets cover both forms and the suit skill.
 */
using UnityEngine;

/// <summary>
/// 英雄
/// </summary>
public class TBLogicHeroAgent : TBLogicAgent
{
	protected AgentInfo mSuitAgentInfo;
	
	protected TBLogicAgent suitAgent_;
	
	protected TBSuitSkill suitSkill_;
	
	protected bool hasSuitSkill_;
	
	public TBLogicHeroAgent(TBLogicBattle battle, int id, JsonValue json) 
		:base(battle, id, json)
	{
		SkillInfo suitSkillInfo = info_.GetSuitSkill();
		
		//取出幻身的数据
		if (suitSkillInfo != null)
		{
			hasSuitSkill_ = true;

			suitAgent_ = (TBLogicAgent)Clone();

            JsonValue ext = suitSkillInfo.GetSkillValueData().Get("extraData");
            JsonValue data = ext.Get("suitData");
            mSuitAgentInfo = AgentInfo.CreateAttributeAgent(json, data);

			suitAgent_.SetInfo(mSuitAgentInfo);
			// The first Convert makes the clone active while the suit skill and its skills are set
			// up, and the second switches back to this agent; each one rescales HP to the same
			// share.
			Convert();
			
			
			suitSkill_ = new TBSuitSkill(this, suitSkillInfo);
			
			suitAgent_.InitLogicSkill(info_.GetSuitNormalSkill(), info_.GetSuitSkillMap(), this);

			Convert();
		}
	}

    public override void ResetAgentWithNextBattle(TBLogicBattle battle)
    {
        ResetAgentWithNextBattle(this, battle);

        //处理幻身
        if (suitAgent_ != null)
        {
            // The clone is reset for the new battle as well, so switching form mid-battle uses
            // current state.
            ResetAgentWithNextBattle(suitAgent_, battle);
            
            if (suitSkill_ != null)
            {
                suitSkill_.ResetSkillWithNextBattle();
            }
        }
    }

	public AgentInfo GetSuitAgentInfo()
	{
		return mSuitAgentInfo;
	}

	public TBLogicSkill GetOtherMainSkill()
	{
		if (suitAgent_ != null)
		{
			// Returns the main skill of whichever form is not active now.
			if (realAgent_.Equals(this))
			{
				return suitAgent_.GetMainSkill();
			}
			else
			{
				return mainSkill_;
			}
		}

		return null;
	}
	
	//正式幻身技能
	public override void DoCastSkill(int skillId)
	{
		if (!CanSkillTrigger())
		{
			return;
		}

        //主动与强化技能
        if (skillId > 1200 && skillId < 2000)
        {
            suitSkill_.DoCast();
        }
        else
        {
            //其他技能释放逻辑
            base.DoCastSkill(skillId);
        }
	}
	
	//幻身的模型id
	public int GetSuitModelId()
	{
		if (mSuitAgentInfo != null)
		{
			return mSuitAgentInfo.GetModelId();
		}
		
		return -1;
	}
	
	public bool IsSuited()
	{
		return object.ReferenceEquals(realAgent_, suitAgent_);
	}
	
	public TBLogicSkill GetSuitSkill()
	{
		return suitSkill_;
	}

	protected int GetHpPercent()
	{
		AgentInfo realInfo = realAgent_.GetInfo();

		// HP share in per mille, so 300 of 1200 gives 250.
		return BattleParam.GetInt(realInfo.GetHp() * 1f /(realInfo.GetMaxHp() * 1f) * 1000f);
	} 

	public override int GetRemainHp ()
	{
		int curHp = base.GetRemainHp ();

		// While suited and alive, the HP reported is the base form's max HP scaled by the suit's
		// share, at least 1. Example: a share of 250 and a base max of 2000 give 500.
		if (IsSuited () && curHp > 0)
		{
			int curPercent = GetHpPercent();
			
			int maxHp = info_.GetMaxHp();
			
			if (curPercent != 0)
			{
				curHp = BattleParam.GetInt(maxHp * (curPercent * 1f / 1000f));
			}

			curHp = (curHp > 0) ? curHp : 1;
		}
		
		return curHp;
	}

	public void Convert()
	{
		BJDebug.Log("<size=30><color=red> 变身前属性 </color></size>" + GetInfo().ToString());
		//处理幻身以及变身的问题
		AgentInfo cur_info = null;
		// A dead agent still switches form, but it ends at HP 0 with no rescaling.
		if (GetInfo().GetHp() <= 0)
		{
			realAgent_ = (realAgent_.Equals(this)) ? suitAgent_ : this;
			cur_info = GetInfo();
			cur_info.SetHp(0);
			
		}
		else
		{
			int curPercent = GetHpPercent();
			realAgent_ = (realAgent_.Equals(this)) ? suitAgent_ : this;
			cur_info = GetInfo();
			int maxHp = cur_info.GetMaxHp();
			int curHp = 0;
			// If the share comes out as 0, the new form keeps 1 HP instead of dying.
			if (curPercent != 0)
			{
				curHp = (int)(maxHp * (curPercent * 1f / 1000f));
			}
			curHp = (curHp > 0) ? curHp : 1;
			cur_info.SetHp(curHp);

			BJDebug.Log("<size=30><color=yellow> 变身后属性 </color></size>" + GetInfo().ToString());
		}	
	}
}
