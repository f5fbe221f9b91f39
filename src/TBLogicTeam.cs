/*
 * One side of a battle: its heroes by position 0-5 (null where none stands), from the team JSON
 * {"heroes":[hero…]}.
 */
using System.Collections.Generic;

public class TBLogicTeam
{
	List<TBLogicAgent> members_ = new List<TBLogicAgent>(new TBLogicAgent[6]);

	public TBLogicTeam(TBLogicBattle battle, JsonValue json, bool isAttack)
	{
		JsonValue heroes = json.Get("heroes");
		for (int i = 0; i < heroes.GetLength(); i++)
		{
			int pos = heroes.Get(i).Get("pos").GetInt();
			members_[pos] = new TBLogicHeroAgent(battle, GetAgentId(isAttack, pos), heroes.Get(i));
		}
	}

	/// <summary>Position + 1 on the attack side, 100 + position on the defend side (the artifact's
	/// position is 6).</summary>
	public static int GetAgentId(bool isAttack, int pos)
	{
		return (isAttack ? 1 : 100) + pos;
	}

	public List<TBLogicAgent> GetMembers()
	{
		return members_;
	}

	public int GetDeadNum()
	{
		return members_.FindAll(member => member != null && member.IsDead()).Count;
	}

	public bool IsAllDead()
	{
		return members_.TrueForAll(member => member == null || member.IsDead());
	}
}
