/*
 * Lazily created singleton that turns a skill's buff type into the matching TBLogicBuff subclass,
 * built from the skill itself. Types not listed give null, which TBLogicSkill.MountBuff treats as
 * nothing to mount.
 */
using UnityEngine;

public class TBLogicBuffFactory  {
	
	
	/// <summary>
	/// Created on the first GetInstance call and shared after that.
	/// </summary>
	static TBLogicBuffFactory instance_;
	
	public TBLogicBuffFactory()
	{
	}
	
	public static TBLogicBuffFactory GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new TBLogicBuffFactory();
		}
		
		return instance_;
	}
	
	public TBLogicBuff CreateBuff(TBLogicSkill skill)
	{
		// The class depends only on the buff type in the skill's info, so the same skill always
		// yields the same buff class.
		SkillInfo skillInfo = skill.GetSkillInfo();

		BuffType type = skillInfo.GetBuffType();

		TBLogicBuff buff = null;
		switch (type)
		{
		// Plain state buffs use the base class, whose hooks only send events and count life.
		case BuffType.state:
			buff = new TBLogicBuff(skill);
			break;
		case BuffType.countState:
			buff = new TBLogicCountStateBuff(skill);
			break;
		case BuffType.specialHurt:
			buff = new TBFireBuff(skill);
			break;
		case BuffType.changeHurt:
			buff = new TBChangeHurtBuff(skill);
			break;
		case BuffType.changeCure:
			buff = new TBChangeCureBuff(skill);
			break;
		case BuffType.hpArmor:
			buff = new TBHpArmorBuff(skill);
			break;
                
		case BuffType.reboundHurt:
			buff = new TBReboundBuff(skill);
			break;
                
		case BuffType.hurtConverseCure:
			buff = new TBHurtConverseCureBuff(skill);
			break;
                
		case BuffType.vampire:
			buff = new TBVampireBuff(skill);
			break;

		case BuffType.changeCastHurt:
			buff = new TBChangeCastHurtBuff(skill);
			break;
			
		case BuffType.autoAjustProp:
			buff = new TBAutoAjustPropBuff(skill);
			break;

        case BuffType.revive:
            buff = new TBReviveBuff(skill);
            break;

		case BuffType.changeProp:
			buff = new TBChangePropBuff(skill);
			break;

        case BuffType.turnChangeProp:
            buff = new TBTurnChangePropBuff(skill);
            break;

        case BuffType.armorShield:
            buff = new TBArmorShieldBuff(skill);
            break;

        case BuffType.magicArmorShield:
            buff = new TBMagicArmorShieldBuff(skill);
            break;

        case BuffType.special:
            buff = new TBBuffCastSkillBuff(skill);
            break;
        }

		return buff;
	}
}
