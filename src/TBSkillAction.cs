//技能动作，把战场体现出来
public class TBSkillAction
{
    private int castId_; //设定谁释放技能
    private int turn_;   //设定什么时候释放
    /// <summary>
    /// Set only by AssignCast and never serialized, so a JSON round trip loses it.
    /// </summary>
    private bool isCast_;
    private int skillId_; //设定所用技能

    public TBSkillAction(int castId, int turn, int skillId)
    {
        castId_ = castId;
        turn_ = turn;
        skillId_ = skillId;
    }

    /// <summary>
    /// turn_ stays 0. TBActionPlayer keys actions by turn, so several such actions all land on turn
    /// 0 and only the first is kept.
    /// </summary>
    public TBSkillAction(int castId, int skillId)
    {
        castId_ = castId;
        skillId_ = skillId;
    }

    /// <summary>
    /// Reads the same three keys that ToJson writes, so logged actions replay with the same caster,
    /// turn and skill.
    /// </summary>
    public TBSkillAction(JsonValue json)
    {
        castId_ = json.Get("castId").GetInt();
        turn_ = json.Get("turn").GetInt();
        skillId_ = json.Get("skillId").GetInt();
    }

    public int GetCastId()
    {
        return castId_;
    }

    public int GetTurn()
    {
        return turn_;
    }

    public void AssignCast()
    {
        isCast_ = true;
    }

    public bool IsCast()
    {
        return isCast_;
    }

    public int GetSkillId()
    {
        return skillId_;
    }

    public JsonValue ToJson()
    {
        JsonValue json = new JsonValue();
        json.Add("castId", castId_);
        json.Add("turn", turn_);
        json.Add("skillId", skillId_);
        return json;
    }


}
