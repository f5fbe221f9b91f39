/// <summary>
/// JSON-filled pair linking a skill id and a role level to the float bonus rate that level gives
/// the skill.
/// </summary>
public class SkillLevelRateConfig
{  

    //  Json数据

    public int skillId { get; set; }        //技能id

    public int level { get; set; }          //角色等级

    public float levelRate { get; set; }    //角色等级对技能加成
    //  END Json数据


    public int GetSkillID()
    {
        return skillId;
    }

    public int GetRoleLv()
    {
        return level;
    }

    public float GetSkillLvRate()
    {
        return levelRate;
    }
}
