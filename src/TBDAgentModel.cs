/*
 * A fighter's model (the root of its model prefab): its effect mounts by key, the point that bullets
 * fly to, the hits of a combo attack and its coming back to life. The attack clip's hit events are
 * played here: once the animator is triggered to attack while a combo listens, each comboInterval one
 * hit (1..n, n the animator's combo count) goes to the listeners.
 */
using System.Collections;
using System.Collections.Generic;
using SystemDelegate;
using UnityEngine;

public class TBDAgentModel : MonoBehaviour
{
	public List<EffectMountPair> mounts = new List<EffectMountPair>();
	public GameObject shotPoint;
	public float comboInterval = 0.2f;
	IntDelegate comboDelegate_;
	bool isTriggerRevive_;

	public Vector3 GetShotPoint()
	{
		return shotPoint != null ? shotPoint.transform.position : transform.position;
	}

	/// <summary>The mount of that key; null when the model has none.</summary>
	public GameObject GetMount(string mountKey)
	{
		EffectMountPair pair = mounts.Find(mount => mount.mountKey == mountKey);
		return pair == null ? null : pair.effectMountObj;
	}

	public void AddComboDelegate(IntDelegate onComboAttack)
	{
		comboDelegate_ += onComboAttack;
	}

	public void RemoveComboDelegate(IntDelegate onComboAttack)
	{
		comboDelegate_ -= onComboAttack;
	}

	public void OnAnimTrigger(string trigger)
	{
		if (comboDelegate_ != null && (trigger == TBBattleAnimTrigger.attack.ToString() || trigger == TBBattleAnimTrigger.skill.ToString()))
			StartCoroutine(ComboHits(GetComponent<Animator>().GetInteger(TBDComboSkillPlayer.COMBO_CONDITION)));
	}

	IEnumerator ComboHits(int count)
	{
		for (int i = 1; i <= count && comboDelegate_ != null; i++)
		{
			yield return new WaitForSeconds(comboInterval);
			if (comboDelegate_ != null)
				comboDelegate_(i);
		}
	}

	/// <summary>Whether the model has come back to life; isReset takes the news.</summary>
	public bool IsTriggerRevive(bool isReset)
	{
		bool isTrigger = isTriggerRevive_;
		if (isReset)
			isTriggerRevive_ = false;
		return isTrigger;
	}

	/// <summary>The model shows again, alive.</summary>
	public void ReviveShow()
	{
		gameObject.SetActive(true);
		isTriggerRevive_ = true;
	}
}
