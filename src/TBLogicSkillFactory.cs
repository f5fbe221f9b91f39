/*
 * Lazily created singleton that builds the TBLogicSkill subclass for a skill from its type,
 * passing the owning agent and the skill info to the constructor. Types without a case fall back
 * to TBNormalSkill. The special type is resolved by skill id, and ids without a case give null.
 */
using UnityEngine;

public class TBLogicSkillFactory
{
	/// <summary>
	/// Created on the first GetInstance call and reused after that.
	/// </summary>
	static TBLogicSkillFactory instance_;

	public TBLogicSkillFactory()
	{
	}

	public static TBLogicSkillFactory GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new TBLogicSkillFactory();
		}

		return instance_;
	}

    /// <summary>
    /// 在builder中统一赋值skillInfo
    /// </summary>
    /// <param name="agent"></param>
    /// <returns></returns>
    public TBLogicSkill CreateSkill(SkillInfo skillInfo, TBLogicAgent agent)
	{
        // The type alone decides the class; the agent and info are passed through unchanged.
        SkillType type = skillInfo.GetSkillType();
        
		TBLogicSkill skill   = null;

		switch (type)
		{
		case SkillType.attack:
			skill = new TBNormalAttack(agent, skillInfo);
			break;
            
		case SkillType.normal:
			skill = new TBNormalSkill(agent, skillInfo);
			break;
            
		case SkillType.empty:
			skill = new TBEmptySkill(agent, skillInfo);
			break;

		case SkillType.turnAttack:
			skill = new TBTurnAttack(agent, skillInfo);
			break;

		case SkillType.counter:
			skill = new TBCounterSkill(agent, skillInfo);
			break;

		case SkillType.cure:
			skill = new TBCureSkill(agent, skillInfo);
			break;

        case SkillType.attach:
            skill = new TBAttachSkill(agent, skillInfo);
            break;
            
        case SkillType.baptism:
            skill = new TBBaptismSkill(agent, skillInfo);
            break;

        case SkillType.attachCure:
            skill = new TBAttachCureSkill(agent, skillInfo);
            break;

		case SkillType.talent:
			skill = new TBTalentSkill(agent, skillInfo);
			break;

		case SkillType.revive:
			skill = new TBReviveSkill(agent, skillInfo);
			break;

		case SkillType.halo:
			skill = new TBHaloSkill(agent, skillInfo);
			break;

		case SkillType.embodiment:
			skill = new TBEmbodimentSkill(agent, skillInfo);
			break;

		case SkillType.changeprops:
			skill = new TBChangePropsSkill(agent, skillInfo);
			break;

		case SkillType.special:
			skill = CreateSpecialSkill(agent, skillInfo);
			break;

        case SkillType.buffAddHurt:
            skill = new TBBuffAddHurtSkill(agent, skillInfo);
            break;

		// Unlisted skill types still get a working skill, built as a normal skill.
		default:
			skill = new TBNormalSkill(agent, skillInfo);
			break;
		}
		
		return skill;
	}

	protected TBLogicSkill CreateSpecialSkill(TBLogicAgent agent, SkillInfo skillInfo)
	{
		TBLogicSkill skill = null;

		// Several ids share one class, and an id that is not listed leaves skill null, which
		// CreateSkill returns as it is.
		switch (skillInfo.GetId())
		{
		case 90001:
			skill = new TBBaptismAndCureSkill(agent, skillInfo);
			break;
			
		case 700042:
		case 700099:
		case 700349:
			skill = new TBBaptismAndHurtSkill(agent, skillInfo);
			break;

        case 700152:
            skill = new TBTransferSkill(agent, skillInfo);
            break;
            
		case 700041:
		case 700189:
		case 700229:
		case 700439:
		case 710031:
		case 7002191:
			skill = new TBVampireSkill(agent, skillInfo);
			break;

        case 700271:
            skill = new TBComboAttack(agent, skillInfo);
            break;

		}

		return skill;
	}



}
