//  此类为技能数据定义类，根据表格数据关联填入
public class SkillKey
{
    /// <summary>
    /// Each constant is the exact JSON field name used in battle event data; editing a value
    /// changes which field is read or written.
    /// </summary>
    public const string HP_ARMOR = "hpArmor";    // 当前护盾值
    public const string HP_KEY = "hp";           //当前血量值 
    /// <summary>
    /// Same string as HP_KEY, so both name a single "hp" field, and a value stored under one
    /// replaces a value stored under the other.
    /// </summary>
    public const string LOSS_KEY = "hp";
    public const string GAIN_KEY = "addHp";
    public const string TARGET_KEY = "target";
    public const string HURTCONVERTCURE_KEY = "hurtConvertCure";    // 将成为hurtd
    public const string HURT_KEY = "hurt";                         // 将成为loss 
    public const string REBOUNDHURT_KEY = "reboundhurt";             // 反弹
    public const string ARMOR_KEY = "armor";                      // 护盾抵消伤害
    public const string GUARD_KEY = "guard";                      // 目标保护
    public const string VAMPIRE_KEY = "vampire";                  // 吸血数值
    /// <summary>
    /// The value must stay spelled exactly as given to match existing data.
    /// </summary>
    public const string IS_TEAMMATE_KEY = "isTeamate";
    public const string ATTACH_CURE_KEY = "attachCure";
    /// <summary>
    /// Like IS_ATTACH_EVENT and REMOVEBUFF_ID, this key uses underscores rather than camelCase, so
    /// lookups must use the constant and not a retyped name.
    /// </summary>
    public const string EXTRA_KEY = "extra_key";
    /// <summary>
    /// Same string as the "turn" key that TBSkillAction writes.
    /// </summary>
    public const string BUFF_TURN = "turn";
    public const string EVENT_ID = "eventId";
    public const string EVENT_TYPE = "eventType";
    /// <summary>
    /// Same string as the "castId" key that TBSkillAction reads and writes.
    /// </summary>
    public const string CAST_ID = "castId";
    public const string TARGET_ID = "targetId";
    public const string HP_OFFSET = "hpOffset";
    public const string IS_DODGE = "isDodge";
    public const string IS_CRIT = "isCrit";
    public const string IS_BLOCKHURT = "isBlockhurt";
    public const string IS_REVIVE = "isRevive";
    public const string IS_IMMUNE = "isImmune";
    public const string IMMUNE_NUM = "immuneNum";
    public const string DATA = "data";
    public const string TARGET_DATA = "targetData";
    public const string EXTRA_DATA = "extraData";
    public const string IS_ATTACH_EVENT = "is_attach_event";
    public const string NATUREHURT_TYPE = "natureHurtType";
    public const string IS_DEAD_SKILL_EVENT = "deadSkillEvent";
    public const string ATTACH_EVENT = "attachEvent";
    public const string COMBOCOUNT = "comboCount";
    public const string REMOVEBUFF_ID = "removebuff_id";
    public const string IS_REBOUND_DEAD = "isReboundDead";
    public const string IS_LAST_KILL = "isLastKill";//是否终结技
}
