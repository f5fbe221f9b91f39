/*
 * The player's line-up, the login reply's "embattle" part: {attackTeam:[eidolon ids], dragonIds:[ids]}.
 */
using System.Collections.Generic;

public class EmbattleInfo
{
	readonly List<int> attackTeam_ = new List<int>();
	readonly List<int> dragonIds_ = new List<int>();

	public void Init(JsonValue json)
	{
		for (int i = 0; i < json.Get("attackTeam").GetLength(); i++)
			attackTeam_.Add(json.Get("attackTeam").Get(i).GetInt());
		for (int i = 0; i < json.Get("dragonIds").GetLength(); i++)
			dragonIds_.Add(json.Get("dragonIds").Get(i).GetInt());
	}

	/// <summary>Whether the eidolon is in the attack team.</summary>
	public bool GetAttackTeamsByAttackId(int eidolonId)
	{
		return attackTeam_.Contains(eidolonId);
	}

	/// <summary>The dragon in that slot; 0 for none.</summary>
	public int GetDragonId(int slot)
	{
		return slot < dragonIds_.Count ? dragonIds_[slot] : 0;
	}

	/// <summary>The eidolon in each place of the attack team; 0 = an empty place.</summary>
	public List<int> GetAttackTeam()
	{
		return attackTeam_;
	}
}
