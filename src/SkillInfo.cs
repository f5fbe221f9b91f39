/*
 * Holds the battle data of one skill. It is built either as a default normal attack for a player
 * id or parsed from a skill JSON object, and is read back only through getters. The JSON
 * constructor reads required fields directly and optional ones with defaults. It then reconciles
 * the cast rate, buff rate and target count between the skill's valueData and buffData. The cast
 * way sorts each skill as normal, main or attached.
 */
using System.Text;

public class SkillInfo
{
    public const string DEAFAULT_NAME = "普通攻击";

    protected int isMagic_;
    protected bool isLong_;
    protected int id_;
    protected int skillCD_;
    protected int priority_;
    protected int magicAttackRate;
    protected int powerNeed_;

    protected string mName;

    protected SkillCastWay castWay_;
    protected SkillType skillType_;
    protected JsonValue valueData_;

    protected int level_ = 1;
    /// <summary>
    /// Cap on casts kept when the JSON has no castNum or gives 0.
    /// </summary>
    protected int castMaxNum_ = 20000000;

    protected BuffType buffType_;
    protected JsonValue buffData_;

    protected int skillCastRate_;
    protected int mountBuffRate_;

    protected int targetNum_;

    /// <summary>
    /// Builds the fallback normal attack: the id is playerId * 1000, so player 7 gets skill 7000.
    /// buffData_ stays null and isMagic_ stays 0 in this path.
    /// </summary>
    public SkillInfo(int playerId, bool isLong = false)
    {
         mName = DEAFAULT_NAME;
        // normal skill
        id_ = playerId * 1000;
        skillCD_ = 1; // 0 will cause infinite loop, because cd cannot be reduced
        isLong_ = isLong;
        priority_ = 0;
        castWay_ = SkillCastWay.normal;
        skillType_ = SkillType.attack;
        buffType_ = BuffType.none;
        valueData_ = JsonValue.Object();
        mountBuffRate_ = 1000;
        skillCastRate_ = 1000;
        targetNum_ = 0;
    }

    /// <summary>
    /// Fields read with json.Get(...).GetInt() (id, level, skillCD, isLong, powerNeed, skillType)
    /// have no default here. Fields read through JsonUtility fall back to the given default when
    /// absent.
    /// </summary>
    public SkillInfo(JsonValue json)
    {
        id_ = json.Get("id").GetInt();

        mName = JsonUtility.GetString(json, "name", DEAFAULT_NAME);
        // The stored name is the LanguageManager text for the raw name, or for the default name
        // when "name" is missing.
        mName = LanguageManager.GetInstance().GetText(mName);

        level_ = json.Get("level").GetInt();
        skillCD_ = json.Get("skillCD").GetInt();
        priority_ = JsonUtility.GetInt(json, "priority", 0);
        isLong_ = json.Get("isLong").GetInt() > 0 ? true : false;
        isMagic_ = JsonUtility.GetInt(json, "isMagic", 0);
        magicAttackRate = JsonUtility.GetInt(json, "magicAttackRate", 0);
        // Nothing has assigned castWay_ yet, so the fallback is the enum's default value.
        castWay_ = (SkillCastWay)JsonUtility.GetInt(json, "castWay", (int)castWay_);
        int castNum = JsonUtility.GetInt(json, "castNum", 0);
        // Example: castNum 3 limits the skill to 3 casts, while 0 or a missing key keeps 20000000.
        castMaxNum_ = castNum == 0 ? castMaxNum_ : castNum;
        powerNeed_ = json.Get("powerNeed").GetInt();
        skillType_ = (SkillType)json.Get("skillType").GetInt();
        valueData_ = json.Get("valueData");

        // A missing or JSON-null valueData is replaced by an empty object, so the castRate read
        // below and GetSkillValueData never meet null; targetNum_ then stays 0.
        if (valueData_ == null || valueData_.IsNull())
        {
            valueData_ = JsonValue.Object();
        }
        else
        {
            targetNum_ = JsonUtility.GetInt(valueData_, "targetNum", 0);
        }

        skillCastRate_ = JsonUtility.GetInt(valueData_, "castRate", 1000);
        buffType_ = (BuffType)JsonUtility.GetInt(json, "buffType", 0);
        buffData_ = json.Get("buffData");
        // mountBuffRate_ is assigned only when there is a buff. With buffType none it stays 0 in
        // this constructor, unlike the 1000 set by the default one.
        if (buffType_ != BuffType.none)
        {
            mountBuffRate_ = JsonUtility.GetInt(buffData_, "castRate", 1000);
            // A target count from valueData wins; buffData's targetNum is used only when valueData
            // gave 0.
            if (targetNum_ == 0)
            {
                targetNum_ = JsonUtility.GetInt(buffData_, "targetNum", 0);
            }

            // For an empty skill the buff's rate becomes the skill cast rate. For example, a buff
            // castRate of 600 gives skillCastRate_ 600 and mountBuffRate_ 1000.
            if (skillType_ == SkillType.empty)
            {
                skillCastRate_ = mountBuffRate_;
                mountBuffRate_ = 1000;
            }
        }
    }

    public int GetId()
    {
        return id_;
    }

    public int GetLevel()
    {
        return level_;
    }

    public int GetSkillCD()
    {
        return skillCD_;
    }

    public bool IsLong()
    {
        return isLong_;
    }

    public int IsMagic()
    {
        return isMagic_;
    }

    public int GetMagicAttackRate()
    {
        return magicAttackRate;
    }

    public int GetSkillPriority()
    {
        return priority_;
    }

    public int GetTargetNum()
    {
        return targetNum_;
    }

    public SkillType GetSkillType()
    {
        return skillType_;
    }

    public int GetSkillCastRate()
    {
        return skillCastRate_;
    }

    public SkillCastWay GetCastWay()
    {
        return castWay_;
    }

    public int GetPowerNeed()
    {
        return powerNeed_;
    }

    public JsonValue GetSkillValueData()
    {
        return valueData_;
    }

    public BuffType GetBuffType()
    {
        return buffType_;
    }

    public JsonValue GetBuffData()
    {
        return buffData_;
    }

    public int GetMountBuffRate()
    {
        return mountBuffRate_;
    }

    public bool IsNormal()
    {
        return castWay_ == SkillCastWay.normal;
    }

    public bool IsMain()
    {
        return castWay_ == SkillCastWay.main;
    }

    /// <summary>
    /// True for every cast way that is neither normal nor main.
    /// </summary>
    public bool IsAttached()
    {
        return !IsNormal() && !IsMain();
    }

    public int GetCastMaxNum()
    {
        return castMaxNum_;
    }

    public string GetName()
    {
        return mName;
    }
}
