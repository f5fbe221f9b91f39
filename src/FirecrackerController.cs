/*
 * Plays a firecracker that claims a reward. RequestReward sends a single claim while a mask blocks
 * input. Success lowers the shared firecracker count and switches to the burst effect. After 1.5
 * seconds it grants the reward and destroys the parent object. Fail unlocks a retry.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;
using SystemDelegate;
using Base;

public class FirecrackerController : MonoBehaviour {


	public GameObject effect1;
	public GameObject effect2;
	public GameObject maskCollider;
	public bool isCanSend = true;

	public void Awake()
	{
		effect1.SetActive (true);
		effect2.SetActive(false);
		maskCollider.SetActive(false);
	}
	public void RequestReward()
	{
		if (isCanSend) {
			isCanSend = false;
			maskCollider.SetActive (true);
			SocketNetCommand cmd = new SocketNetCommand(this, 23013, SuccesGet, FailGet);
			cmd.AddField("holidayType", 1);
			cmd.AddField ("eventId", 20);
			SocketManager.GetInstance().Send(cmd);
		}
	}

	private void SuccesGet(JsonValue json)
	{
		ActivityDataManager.instance.curFireNum --;
		StartCoroutine (WaitFireBoo (json));
	}

	IEnumerator WaitFireBoo(JsonValue json)
	{
		effect1.SetActive (false);
		effect2.SetActive (true);
		yield return new WaitForSeconds (1.5f);
		maskCollider.SetActive (false);
		// The reward is granted only after the burst has played for its delay.
		RewardManager.GetInstance ().ProcessCurrency (json, true, false);
		GameObject.Destroy (this.transform.parent.gameObject);
	}

	private void FailGet(JsonValue json)
	{
		isCanSend = true;
		maskCollider.SetActive(false);
	}
}
