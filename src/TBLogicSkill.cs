/*
 * Abstract base for skills, tracking the casts left in each battle and a cooldown stored as the
 * battle turn from which the skill can be used again. Active casts go through DoCast() and its
 * abstract DoCastImpl, which start the cooldown. Reactive casts go through DoCast(event), which
 * only uses up a cast. Both paths report to the battle through AssignEffectCasting. MountBuff
 * rolls the skill's mount rate and asks TBLogicBuffFactory for the buff.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TBLogicSkill {

	/// <summary>
	/// 技能信息
	/// </summary>
	protected SkillInfo skillInfo_;

	/// <summary>
	/// 技能所属的代理
	/// </summary>
	protected TBLogicAgent agent_;

	/// <summary>
	/// 技能所属的战斗
	/// </summary>
	protected TBLogicBattle battle_;

	/// <summary>
	/// 当前冷却过程
	/// </summary>
	protected int curSkillCD_;

    /// <summary>
    /// 技能释放时间
    /// </summary>
    protected int skillPlayerTurn_;

	/// <summary>
	/// 技能释放能力，由改变次数而来
	/// </summary>
	protected int castNum_;

    /// <summary>
    /// Cooldown length in turns, added to the current turn by DoCast() and returned by GetTotalCD.
    /// </summary>
    protected int skillCD;

    protected bool isLastEvent;


	protected abstract TBSkillEvent DoCastImpl();
	
	public TBLogicSkill(TBLogicAgent agent, SkillInfo skillInfo)
	{
		skillInfo_ = skillInfo;
		agent_     = agent;
		battle_    = agent_.GetBattle();

		// A cooldown end of 0 makes the skill usable from the first turn.
		curSkillCD_ = 0;
		castNum_ = skillInfo_.GetCastMaxNum();
	}

	public void ResetSkillWithNextBattle()
	{
		// Only the battle and the cast count are refreshed; a cooldown left from the previous
		// battle stays in curSkillCD_.
		battle_    = agent_.GetBattle();
		castNum_ = skillInfo_.GetCastMaxNum();
	}

    /// <summary>
    /// 设置最后一个事件
    /// </summary>
    /// <param name="flag"></param>
    public void SetIsLastEvent(bool flag)
    {
        isLastEvent = flag;
    }

    /// <summary>
    /// 技能是否可用，只判断冷却　
    /// </summary>
    /// <returns></returns>
    public virtual bool IsAvailable()
	{
		// Example: a cast at turn 4 with skillCD 3 sets curSkillCD_ to 7, so the skill is
		// available again from turn 7.
		return (battle_.GetTurn() >= curSkillCD_);
	}

	/// <summary>
	/// 这个方法暂时是用来计算技能播放的时间 -- 剩余多少真实回合
    /// 技能的冷却时间是以切面回合为计算基准，那么技能释放开始时间也使用切面回合
	/// </summary>
	public int GetRemainSkillCD()
	{
		// At turn 5 in that example this gives 2, and once the cooldown has passed it is clamped
		// to 0.
		int remain = curSkillCD_ - battle_.GetTurn();
		remain = (remain <= 0) ? 0 : remain;
		return remain;
	}

	/// <summary>
	/// 技能总共需要的使用回合数
	/// </summary>
	public int GetTotalCD()
	{
        return skillCD;
	}

    public void SetSkillPlayerTurn(int skillPlayerTurn)
    {
        skillPlayerTurn_ = skillPlayerTurn;
    }

    public int GetSkillPlayerTurn()
    {
        return skillPlayerTurn_;
    }

	/// <summary>
	/// Checks only the casts left; cooldown is checked separately by IsAvailable.
	/// </summary>
	public virtual bool CanTriggerSkill(TBSkillEvent skillEvent)
	{
		//如果技能次数可用
		if (castNum_ > 0)
		{
			return true;
		}
		return false;
	}
	
	public virtual TBSkillStatue GetTriggerState()
	{		
		return TBSkillStatue.castRightNow;
	}


	public virtual TBSkillEvent DoCastImpl(TBSkillEvent skillEvent)
	{
		return skillEvent;
	}

	/// <summary>
	/// 触发技能
	/// 
	/// 实际结算，返回事件，到时候战斗系统系统通过事件去找对应的结算对象
	/// </summary>
	public virtual TBSkillEvent DoCast(TBSkillEvent skillEvent)
	{
        // The reactive path spends a cast but sets no cooldown.
        castNum_--;


        skillEvent = DoCastImpl(skillEvent);

        battle_.AssignEffectCasting(1);

		BJDebug.Log("<color=green>被动技能</color>\n技能释放者: " + agent_.GetAgentName() + "\n" + "技能名称: " + skillInfo_.GetName() + "\n技能ID: " + skillInfo_.GetId() + "\n技能释放者ID: " + agent_.GetId() + "\n" + "技能类型" + skillInfo_.GetSkillType() + "\n");
		
		return skillEvent;
	}
	
	public virtual TBSkillEvent DoCast()
	{
		castNum_--;
		
		// The cooldown end is worked out after DoCastImpl, from the turn at that moment.
		TBSkillEvent skillEvent = DoCastImpl();
        
        //计算技能冷却时间，在当前回合上面加上技能cd的时间
		curSkillCD_ = battle_.GetTurn() + skillCD;
        
        battle_.AssignEffectCasting(1);
		
		BJDebug.Log("<size=22><color=olive>技能释放者: " + agent_.GetAgentName() + "</color></size>\n技能名称: " + skillInfo_.GetName() + "\n技能ID: " + skillInfo_.GetId() + "\n技能释放者ID: " + agent_.GetId() +"\n当前CD回合数: " + skillInfo_.GetSkillCD() + "---- " + skillCD  + "\n当前战斗回合数: "+ battle_.GetTurn() +"\n技能下次可以释放回合数: " + curSkillCD_ + "\n技能类型" + skillInfo_.GetSkillType() + "\n");

        // DoCastImpl can return null, so the name is only set on a real event.
        if (skillEvent != null)
        {
            skillEvent.SetSkillName(skillInfo_.GetName());
        }

		return skillEvent;
	}

	public virtual int GetDoCast()
	{
		return skillPlayerTurn_;
	}

	protected virtual List<TBLogicAgent> FindTargets()
	{
		return null;
	}

	protected virtual List<TBLogicAgent> FindTargets(TBSkillEvent skillEvent)
	{
		return null;
	}

	protected virtual void MountBuff(TBLogicAgent target)
	{
		// Each call rolls once, so every target gets its own chance.
		if (!IsMountBuff())
		{
			return;
		}

		TBLogicBuff buff = TBLogicBuffFactory.GetInstance().CreateBuff(this);

		if (buff == null)
		{
			return;
		}

		target.MountBuff(buff);

	}

	protected bool IsMountBuff()
	{
		int rate = skillInfo_.GetMountBuffRate();
		
		// The random value is scaled by 1000 and compared with the per-mille rate. Example: a rate
		// of 300 and a roll of 0.25 give 250, so the buff is mounted.
		int num = BattleParam.GetInt(battle_.GetActionPlayer().GetRandValue() * 1000d);
		
		if (num < rate)
		{
			return true;
		}

		return false;
	}

	public int GetSkillId()
	{
		return skillInfo_.GetId();
	}

	public SkillInfo GetSkillInfo()
	{
		return skillInfo_;
	}

	public TBLogicAgent GetAgent()
	{
		return agent_;
	}

	public TBLogicBattle GetBattle()
	{
		return battle_;
	}

	public void SetBattle(TBLogicBattle battle)
	{
		battle_ = battle;
	}
}
