/*
 * Holds one level of a skill, filled from JSON: the items spent to upgrade, the per-level value
 * growth and a description. Init must run after the JSON is loaded, because it replaces missing
 * lists with empty ones that CostEnough and GetCostItem iterate. Cost checks go to the
 * KnapsackManager singleton, and the skill's own config comes from SkillManager by skillId.
 */
using System.Collections.Generic;

public class SkillLevelConfig
{
    //  Json数据

    /// <summary>
    /// skillId唯一
    /// </summary>
    public int skillId { get; set; }         //技能id

    public int level { get; set; }           //技能基础

    public string desc { get; set; }         //文言文文本

    /// <summary>
    /// 消耗
    /// </summary>
    public List<KnapsackItem> costInfo { get; set; }

    public List<int> levelValueGrowth { get; set; }
    //  END Json数据

    public void Init()
    {
        if (costInfo == null)
        {
            costInfo = new List<KnapsackItem>();
        }

        if (levelValueGrowth == null)
        {
            levelValueGrowth = new List<int>();
        }
    }

    public int GetID()
    {
        return skillId;
    }

    public int GetBaseLevel()
    {
        return level;
    }

    public List<KnapsackItem> GetCostReward()
    {
        return costInfo;
    }

    public List<int> GetValueGrowth()
    {
        return levelValueGrowth;
    }

    public string GetDesc()
    {
        return desc;
    }

    /// <summary>
    /// 返回升级花费是否足够
    /// </summary>
    public bool CostEnough()
    {
        // Every cost item must be covered, and the first shortfall returns false; an empty cost
        // list returns true.
        for (int i = 0; i < costInfo.Count; i++)
        {
            if (!KnapsackManager.GetInstance().IsItemEnough(costInfo[i])) return false;
        }
        return true;
    }

    public SkillConfig GetSkillConfig()
    {
        return SkillManager.GetInstance().GetSkillMapByID(skillId);
    }

    public KnapsackItem GetCostItem(int itemType)
    {
        KnapsackItem costItem = null;

        // Returns the first cost item whose type equals itemType, or null when none matches.
        foreach (KnapsackItem item in costInfo)
        {
            if (item.GetItemType() == itemType)
            {
                costItem = item;
                break;
            }
        }

        return costItem;
    }


}
