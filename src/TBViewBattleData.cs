/*
 * The battle view's shared data: the player model and the places of the two teams, which are children
 * of the model's object: "attack" and "defend" (the team, facing the enemy), each with "front" and
 * "back" (its rows), "effect" (where the team's area effects go) and "0".."6" (the places of its
 * heroes by position, 6 the artifact's).
 */
using UnityEngine;

public class TBViewBattleData
{
	static TBViewBattleData instance_;

	public TBDPlayerModel playerModel;

	public static TBViewBattleData GetInstance()
	{
		if (instance_ == null)
			instance_ = new TBViewBattleData();
		return instance_;
	}

	public GameObject GetTeamAnchor(bool isAttack)
	{
		return playerModel.transform.Find(isAttack ? "attack" : "defend").gameObject;
	}

	public GameObject GetTeamAnchorPosition(bool isAttack, bool isFront)
	{
		return GetTeamChild(isAttack, isFront ? "front" : "back");
	}

	public GameObject GetTeamAnchorForEffect(bool isAttack)
	{
		return GetTeamChild(isAttack, "effect");
	}

	/// <summary>The place of the hero at that position (0-5, 6 the artifact).</summary>
	public GameObject GetTeamSlot(bool isAttack, int slot)
	{
		return GetTeamChild(isAttack, slot.ToString());
	}

	GameObject GetTeamChild(bool isAttack, string name)
	{
		return GetTeamAnchor(isAttack).transform.Find(name).gameObject;
	}
}
