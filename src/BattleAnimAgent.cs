/*
 * Plays a fighter's animations (on its model's object): triggers its animator and lets the model
 * play the trigger's hit events.
 */
using UnityEngine;

public class BattleAnimAgent : MonoBehaviour
{
	public void Triggle(string trigger)
	{
		GetAnimator().SetTrigger(trigger);
		TBDAgentModel model = GetComponent<TBDAgentModel>();
		if (model != null)
			model.OnAnimTrigger(trigger);
	}

	public Animator GetAnimator()
	{
		return GetComponent<Animator>();
	}
}
