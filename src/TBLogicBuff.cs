/*
 * Base status effect that a skill places on an agent, with virtual hooks that buff subclasses
 * override for mounting, unmounting, settlement and merging. The constructor copies the skill's
 * info, battle and caster, reads the buff's JSON data and records the real turn it was created on.
 * Mount sets the holder, runs DoMount and sends a mount event. The battle then calls OnSettleBuff,
 * which acts once every 12 real turns and counts life down until IsInvalid reports expiry. UnMount
 * runs DoUnMount and sends an unmount event, and events are only sent for buffs whose life is
 * under 999.
 */
using UnityEngine;

/// <summary>
/// buff 执行组
/// 回合结束后 --》 执行本方的buff --》 执行addition相应的新战斗事件  ---》 执行攻击 其他自动攻击的行为  --》 job触发回合结束  ---》 调取battle 战球结束
/// </summary>
public partial class TBLogicBuff
{
	protected BuffType buffType_;

	protected int buffKind_;

    //对应英雄表的buff 对应的id
    protected int mBuffId;

	/// <summary>
	/// Remaining life in settlement cycles, counted down by AddBuffTurn; 20000 is only the fallback
	/// when the data has no "life" key.
	/// </summary>
	protected int lifeTurn_ = 20000;

    protected bool isMagic_ = true;

	protected bool isEternity_ = true;

	protected bool scrapable_ = true;

	protected bool isDebuff_ = true;

	protected bool overlap_ = true;

    /// <summary>
    /// Set in InitData from the life value, so long-lived buffs send no mount, update, immune or
    /// unmount events.
    /// </summary>
    protected bool isSendEvent_ = true;

	protected int   value_;

    protected int changePropValue_;
    /// <summary>
    /// 值类型，这个值的作用是用来做数值转换，确定技能的效果特效。
    /// </summary>
    protected ValueType mValueType;

	protected SkillInfo skillInfo_;

	protected TBLogicBattle battle_;

	protected TBLogicAgent castAgent_;

	protected TBLogicAgent mountAgent_;

	protected bool isInterrupt_;

	protected BuffCategory buffCategory_;

	/// <summary>
	/// 当前buff挂到对象是的回合数
	/// </summary>
	protected int mountTurn;

	/// <summary>
	/// The life read at creation, never decremented, which IsInvalid compares with the elapsed
	/// cycles.
	/// </summary>
	protected int realLifeTurn;



	public TBLogicBuff(TBLogicSkill skill)
	{
		InitData(skill);
	}

	public virtual void ResetBuffWithNextBattle(TBLogicBattle battle)
	{
		battle_ = battle;
	}

	public BuffType GetBuffType()
	{
        return buffType_;
	}

	public BuffCategory GetBuffCategory()
	{
		return buffCategory_;
	}

	public int GetBuffKind ()
	{
		return buffKind_;
	}

    public int GetId()
    {
        return mBuffId;
    }

    public int GetValue()
    {
        return value_;
    }

    public void AddValue(int v)
    {
        value_ = value_ + v;
    }

    public int GetLifeTurns()
    {
        return lifeTurn_;
    }

	/// <summary>
	/// Artifacts never take buffs, and a debuff is refused when the target is immune to debuffs;
	/// subclasses can add further checks.
	/// </summary>
	public virtual bool CanMount(TBLogicAgent targetAgent)
	{
		if (targetAgent.IsArtifact)
		{
			return false;
		}

		if (isDebuff_ && targetAgent.IsImmuneDebuff())
		{
			return false;
		}

		return true;
	}

	public void Mount(TBLogicAgent mountAgent)
	{
		// mountAgent_ has to be set before SendUpdate, which reads its id as the event target.
		mountAgent_ = mountAgent;

		DoMount();

		SendUpdate();
	}

    public void Immune(TBLogicAgent mountAgent)
    {
        if (isSendEvent_)
        {
            //挂到对象身上触发这个事情
            TBSkillEvent skillEvent = new TBSkillEvent(castAgent_.GetId(), TBEventType.buffImmune, mBuffId);
            skillEvent.SetTarget(mountAgent.GetId());
            skillEvent.SetImmune(true);
            JsonValue data = skillEvent.GetData();
            // The immune event carries the buff's current life under the "isImmune" key.
            data.Add("isImmune", lifeTurn_);
            skillEvent.SetData(data);

            battle_.SendEvent(skillEvent, true, false);
        }
    }

	public virtual void MergeBuff(TBLogicBuff buff)
	{
		// A merged buff only takes over when its life is at least as long, and the mount event is
		// then resent with the new life; a shorter one is ignored.
		if (buff.lifeTurn_ >= lifeTurn_)
		{
			lifeTurn_ = buff.lifeTurn_;

			SendMerge();
		}
	}

    protected virtual void DoMount()
    {

    }

	public void UnMount()
	{
		DoUnMount();

		if (isSendEvent_)
		{
			//挂到对象身上触发这个事情
			TBSkillEvent skillEvent = new TBSkillEvent(castAgent_.GetId(), TBEventType.buffUnmount, mBuffId);
			skillEvent.SetTarget(mountAgent_.GetId());
			
			battle_.SendEvent(skillEvent, true, false);
		}
		
		// Cleared only after the event, which still needs the holder's id.
		mountAgent_ = null;
	}

	protected virtual void DoUnMount()
	{

	}

	public virtual bool OnSettleBuff()
	{
		bool flag = false;

		// Settlement runs only on multiples of 12 real turns after mounting and skips the mounting
		// turn itself. Example: mounted at turn 5, turn 5 gives 0 cycles and is skipped, while
		// turn 17 gives 12 % 12 == 0 and 1 cycle, so the buff settles, loses one life and sends an
		// update.
		if (((battle_.GetRealTurn() - mountTurn) % TBLogicBattle.REAL_TURNS) == 0)
		{
			if (((battle_.GetRealTurn() - mountTurn) / TBLogicBattle.REAL_TURNS) >= 1)
			{
				//执行buff前的结算
				flag = OnSettleBuffImpl();

				//执行buff参数
				AddBuffTurn();

				//发送一个事件，这个事件及时执行，客户端在事件列表里加上了
				SendBuffPlayEvent();
			}
		}

		return flag;
	}

	protected virtual bool OnSettleBuffImpl()
	{
		return false;
	}

	/// <summary>
	/// 客户端：这里不会处理buff的相关逻辑
	/// 服务端：这里会做每回合的更新
	/// </summary>
	public void SendBuffPlayEvent()
	{
		if (isSendEvent_)
		{
			TBSkillEvent skillEvent = new TBSkillEvent(castAgent_.GetId(), TBEventType.buffUpdate, mBuffId);
			skillEvent.SetTarget(mountAgent_.GetId());

            JsonValue data = skillEvent.GetData();
            data.Add("turn", lifeTurn_);
			skillEvent.SetData(data);

            battle_.SendEvent(skillEvent, true, false);
		}
	}

	protected virtual void DoCast()
	{

	}

	public void AddBuffTurn()
	{
		lifeTurn_--;
	}

	public virtual bool IsInvalid()
	{
		bool flag = false;

		// Eternal buffs never expire. Others expire once life reaches zero and the elapsed 12-turn
		// cycles reach the life read at creation. Example: life 2 mounted at turn 0 settles at
		// turns 12 and 24, so at 24 life is 0 and 24 / 12 = 2 >= 2.
		if (!IsEternity() && ((lifeTurn_ <= 0) && (battle_.GetRealTurn() - mountTurn) / TBLogicBattle.REAL_TURNS >= realLifeTurn))
		{
			flag = true;
		}

		return flag;
	}

	public bool IsEternity()
	{
		return isEternity_;
	}

	public bool IsScrapable()
	{
		return scrapable_;
	}

	public bool IsDebuff()
	{
		return isDebuff_;
	}

	public bool IsOverlap()
	{
		return overlap_;
	}

	public bool IsInterrupt()
	{
		return isInterrupt_;
	}

	public TBLogicAgent GetMountAgent()
	{
		return mountAgent_;
	}

	public SkillInfo GetSkillInfo()
	{
		return skillInfo_;
	}

	public TBLogicAgent GetCastAgent()
	{
		return castAgent_;
	}

	public bool IsAdverseBuff()
	{
		// True when the caster and the holder are on opposite sides; the buff must be mounted
		// first.
		if (mountAgent_.IsAttack() != castAgent_.IsAttack())
		{
			return true;
		}

		return false;
	}

	protected float ConverseRate(int rate)
	{
		// Turns a per-mille rate into a fraction, so 250 becomes 0.25.
		return (rate * 1.0f) / 1000f;
	}

	/// <summary>
	/// 初始化技能数据
	/// </summary>
	protected void InitData(TBLogicSkill skill)
	{
		skillInfo_ = skill.GetSkillInfo();
		battle_ = skill.GetBattle();
		castAgent_ = skill.GetAgent();
		buffType_ = skillInfo_.GetBuffType();
		
		// The JSON has to be read before the next two lines, which use the life and kind it sets.
		InitData(skillInfo_.GetBuffData());

        isSendEvent_ = lifeTurn_ < 999;

        // The id sent in events is the buff kind taken from the data.
        mBuffId = buffKind_;

		//挂载的回合数
		mountTurn = battle_.GetRealTurn();
	}

	/// <summary>
	/// 初始化buff的数据
	/// </summary>
	/// <param name="json">Json.</param>
	protected void InitData(JsonValue json)
	{
		lifeTurn_ = JsonUtility.GetInt(json, "life", lifeTurn_);
		// Same key and fallback as the line above, so both values start out equal.
		realLifeTurn = JsonUtility.GetInt(json, "life", lifeTurn_);

		// A missing key leaves scrapable and isdebuff on and the other flags off; isMagic is only
		// on for exactly 1.
		isEternity_    = (JsonUtility.GetInt(json, "iseternity",0) == 0) ? false : true;
		scrapable_     = (JsonUtility.GetInt(json, "scrapable", 1) == 0) ? false : true;
		overlap_       = (JsonUtility.GetInt(json, "overlap", 0) == 0) ? false : true;
		isDebuff_      = (JsonUtility.GetInt(json, "isdebuff", 1) == 0) ? false : true;
		isInterrupt_   = (JsonUtility.GetInt(json, "interrupt",0) == 0) ? false : true;
		buffCategory_  = (BuffCategory)JsonUtility.GetInt(json, "category",0);
		mValueType     = (ValueType) JsonUtility.GetInt(json, "valueType", 0);
		value_         = JsonUtility.GetInt(json, "value", 0);
		buffKind_      = JsonUtility.GetInt(json, "buff_kind", 0);
		isMagic_       = JsonUtility.GetInt(json, "isMagic", 0) == 1;
        changePropValue_ = JsonUtility.GetInt(json, "changeProp", 0);
    }

	protected void SendUpdate()
	{
		if (isSendEvent_)
		{
			//挂到对象身上触发这个事情
            TBSkillEvent skillEvent = new TBSkillEvent(castAgent_.GetId(), TBEventType.buffMount, mBuffId);
			skillEvent.SetTarget(mountAgent_.GetId());

			JsonValue data = skillEvent.GetData();
            data.Add("turn", lifeTurn_);
			skillEvent.SetData(data);
			
			battle_.SendEvent(skillEvent, true, false);
		}
	}

	protected void SendMerge()
	{
		SendUpdate();
	}
}
