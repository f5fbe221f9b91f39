/*
 * One fighter on the battle field (prefab TBDViewAgent, at its team's place for its position): its
 * model (prefab Model<modelId>, else ModelDefault) under moveObj, which runs to targets and back, its
 * buff loops, and its hp label. It plays the events it casts (DoAttack: a skill player made by the
 * factory), shows the hp that the skill players' hits tell (SKILL_CAST_UI_EVENT), dies at 0 (a
 * defender drops a box when the battle drops) and comes back to life.
 */
using System.Collections.Generic;
using UnityEngine;

public class TBDViewAgent : MonoBehaviour
{
	const string MODEL_PREFIX = "Model";
	const string MODEL_DEFAULT = "ModelDefault";
	const string LAYER = "Charactor";

	public GameObject moveObj;
	public GameObject buffRoot;
	public UILabel hpLabel;
	AgentProxy proxy_;
	GameObject playerObj_;
	int hp_;
	TBSkillEvent hpEvent_;
	bool isDead_;
	bool isPlaying_;
	Dictionary<int, GameObject> buffLoops_ = new Dictionary<int, GameObject>();

	public static TBDViewAgent Create(AgentProxy proxy)
	{
		GameObject slot = TBViewBattleData.GetInstance().GetTeamSlot(proxy.IsAttack(), proxy.GetSlot());
		GameObject go = NGUITools.AddChild(slot, AssetBundleLoad.Instance.LoadObject<GameObject>("TBDViewAgent", ".prefab"));
		go.name = "agent" + proxy.GetAgentId();
		TBDViewAgent agent = go.GetComponent<TBDViewAgent>();
		agent.proxy_ = proxy;
		agent.hp_ = proxy.GetInfo().GetHp();
		agent.ChangePlayerObj(proxy.GetInfo().GetModelId());
		// An artifact shows only while it casts.
		agent.playerObj_.SetActive(!agent.IsArtifact());
		agent.RefreshHp();
		return agent;
	}

	void Awake()
	{
		EventNotificationCenter.GetInstance().AddListener<TBSkillEvent, TBEventInfo>("SKILL_CAST_UI_EVENT", OnHpChange);
	}

	void OnDestroy()
	{
		EventNotificationCenter.GetInstance().RemoveListener<TBSkillEvent, TBEventInfo>("SKILL_CAST_UI_EVENT", OnHpChange);
	}

	public int GetId() { return proxy_.GetAgentId(); }
	public bool IsArtifact() { return proxy_.GetSlot() == 6; }
	public bool IsAttack() { return proxy_.IsAttack(); }
	public bool GetIsFront() { return proxy_.GetSlot() <= 2; }
	public bool IsDead() { return isDead_; }
	public GameObject GetPlayerObj() { return playerObj_; }
	public TBDAgentModel GetModel() { return playerObj_.GetComponent<TBDAgentModel>(); }
	public BattleAnimAgent GetAnimAgent() { return playerObj_.GetComponent<BattleAnimAgent>(); }
	public Vector3 GetScaleVec() { return playerObj_.transform.localScale; }
	public void SetIsPlaying(bool isPlaying) { isPlaying_ = isPlaying; }
	public bool IsPlaying() { return isPlaying_; }

	/// <summary>Where an enemy stands to hit it: its place.</summary>
	public Vector3 GetAttackPoint()
	{
		return transform.position;
	}

	/// <summary>The hit shows in the animator's attacked state; the agent itself has nothing more to do.</summary>
	public void OnAnimAttacked()
	{
	}

	public GameObject GetMountEffectObj(string mountKey)
	{
		TBDAgentModel model = GetModel();
		return model == null ? null : model.GetMount(mountKey);
	}

	/// <summary>Moves the agent to that layer, or with isRecovery back to its own.</summary>
	public void ChangeLayer(string layer, bool isRecovery)
	{
		BJUtility.ChangeLayer(gameObject, isRecovery ? LAYER : layer, true);
	}

	public void ShowBuff(bool isShow)
	{
		buffRoot.SetActive(isShow);
	}

	/// <summary>Puts in the model of that id; -1 the suit form's model.</summary>
	public void ChangePlayerObj(int modelId)
	{
		if (modelId == -1)
		{
			AgentInfo info = proxy_.GetInfo();
			modelId = JsonUtility.GetInt(info.GetSuitSkill().GetSkillValueData().Get("extraData").Get("suitData"), "modelId", info.GetModelId());
		}
		GameObject prefab = AssetBundleLoad.Instance.LoadObject<GameObject>(MODEL_PREFIX + modelId, ".prefab");
		if (prefab == null)
			prefab = AssetBundleLoad.Instance.LoadObject<GameObject>(MODEL_DEFAULT, ".prefab");
		Vector3 forward = playerObj_ != null ? playerObj_.transform.forward : transform.forward;
		if (playerObj_ != null)
			Destroy(playerObj_);
		playerObj_ = NGUITools.AddChild(moveObj, prefab);
		playerObj_.name = MODEL_PREFIX + modelId;
		playerObj_.transform.forward = forward;
		BJUtility.ChangeLayer(gameObject, LAYER, true);
	}

	/// <summary>Where the model faces now (isCurrent), or where its team faces.</summary>
	public Vector3 GetForward(bool isCurrent)
	{
		return isCurrent ? playerObj_.transform.forward : transform.forward;
	}

	public void SetForward(Vector3 forward)
	{
		playerObj_.transform.forward = forward;
	}

	public void TurnToTeam()
	{
		SetForward(GetForward(false));
	}

	/// <summary>Plays the event: a cast (its skill, suit skill, or the extra of an hp change) as this
	/// agent's, a buff's on its holder (with the buff's loop). Gives the playing skill player.</summary>
	public TBDSkillPlayer DoAttack(TBSkillEvent skillEvent, TBDSkillPlayer prev)
	{
		TBDSkillViewFactory factory = TBDSkillViewFactory.GetInstance();
		TBDSkillPlayer player;
		TBEventType type = skillEvent.GetType();
		switch (type)
		{
			case TBEventType.attack:
			case TBEventType.skill:
			case TBEventType.suitAttack:
				player = factory.CreateSkillPlayer(skillEvent.GetId(), gameObject, type == TBEventType.skill);
				break;
			case TBEventType.suitSkill:
				player = factory.CreateSuitSkillPlayer(skillEvent.GetId(), gameObject, true);
				break;
			case TBEventType.effect:
				player = factory.CreateExtraSkillPlayer(skillEvent.GetId(), gameObject);
				break;
			default:
				TBDViewAgent holder = TBViewBattleData.GetInstance().playerModel.GetViewAgent(skillEvent.GetTarget());
				if (holder != this)
					return holder == null ? null : holder.DoAttack(skillEvent, prev);
				DoBuffMount(skillEvent.GetId(), type);
				player = factory.CreateBuffPlayPlayer(skillEvent.GetId().ToString(), gameObject);
				break;
		}
		player.Init(this, skillEvent);
		if (IsArtifact())
			player.AddCompleteCallBack(e => playerObj_.SetActive(false));
		player.StartCoroutine(player.Play());
		return player;
	}

	public void DoExtraPlay(TBSkillEvent skillEvent)
	{
		DoAttack(skillEvent, null);
	}

	/// <summary>The buff's loop effect (TBDBuffLoop&lt;id&gt;) comes with its mount and goes with its unmount.</summary>
	public void DoBuffMount(int buffId, TBEventType type)
	{
		GameObject loop;
		buffLoops_.TryGetValue(buffId, out loop);
		if (type == TBEventType.buffUnmount)
		{
			if (loop != null)
				Destroy(loop);
			buffLoops_.Remove(buffId);
		}
		else if (type == TBEventType.buffMount && !buffLoops_.ContainsKey(buffId))
		{
			buffLoops_[buffId] = TBDSkillViewFactory.GetInstance().CreateBuffLoopGo(buffId, buffRoot);
		}
	}

	/// <summary>Back at its place, alive, facing the enemy, without buffs.</summary>
	public void ResetState()
	{
		moveObj.transform.localPosition = Vector3.zero;
		isDead_ = false;
		playerObj_.SetActive(!IsArtifact());
		foreach (GameObject loop in buffLoops_.Values)
			if (loop != null)
				Destroy(loop);
		buffLoops_.Clear();
		TurnToTeam();
	}

	public void DoDie(TBSkillEvent skillEvent)
	{
		isDead_ = true;
		if (GetAnimAgent() != null)
			GetAnimAgent().Triggle(TBBattleAnimTrigger.die.ToString());
		playerObj_.SetActive(false);
		BattleDropManager drop = TBBattleContext.GetInstance().GetDropManager();
		if (!IsAttack() && drop != null && drop.IsDrop())
		{
			GameObject box = TBDSkillViewFactory.GetInstance().CreateBox();
			box.transform.position = transform.position;
			DropBoxController controller = box.GetComponent<DropBoxController>();
			controller.SetViewAgent(this);
			controller.Play();
		}
	}

	/// <summary>A hit on this agent: its share of hp shows; the last hit of an event in a battle shows the hp
	/// left after the newest event (the preview's dummies show only the change, which the preview rewrites).</summary>
	void OnHpChange(TBSkillEvent skillEvent, TBEventInfo info)
	{
		if (proxy_ == null || info.target != GetId())
			return;
		if (info.isFinal && (skillEvent.GetHpOffset() != 0 || skillEvent.IsRevive()) && !TBViewBattleData.GetInstance().playerModel.IsPreview())
		{
			// An attached event's hit may land before its main event's: the newest event's hp stays.
			if (hpEvent_ == null || skillEvent.GetHpOrder() >= hpEvent_.GetHpOrder())
				hpEvent_ = skillEvent;
			hp_ = hpEvent_.GetHp();
		}
		else
			hp_ = Mathf.Clamp(hp_ + info.hp, 0, proxy_.GetInfo().GetMaxHp());
		if (hp_ <= 0 && !isDead_)
		{
			DoDie(skillEvent);
		}
		else if (hp_ > 0 && isDead_)
		{
			isDead_ = false;
			GetModel().ReviveShow();
		}
		RefreshHp();
	}

	void RefreshHp()
	{
		string name = proxy_.GetInfo().GetName();
		hpLabel.text = IsArtifact() ? name : name + " " + hp_ + "/" + proxy_.GetInfo().GetMaxHp();
	}
}
