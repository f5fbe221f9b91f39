/*
 * One battle event for the view: who casts (castId), what (eventType, eventId = skill or buff id),
 * on whom (target, hpOffset, the target's hp after it, dodge/crit/block/immune/revive flags). A cast
 * on one target carries that hit itself; on several it carries one sub-event per target
 * (targetData). Extras ride on a hit (vampire, rebound, combo hits "0".."n-1" …), an attached
 * skill's cast rides as attachEvent. ToJson gives it with the SkillKey names.
 */
using System.Collections.Generic;

public class TBSkillEvent
{
	JsonValue json_ = new JsonValue();
	List<TBSkillEvent> targetDatas_ = new List<TBSkillEvent>();
	Dictionary<string, TBSkillEvent> extras_ = new Dictionary<string, TBSkillEvent>();
	TBSkillEvent attachEvent_;
	static int hpCount_;
	int hpOrder_;

	public TBSkillEvent(int castId, TBEventType type, int id)
	{
		json_.Add(SkillKey.CAST_ID, castId);
		json_.Add(SkillKey.EVENT_TYPE, (int)type);
		json_.Add(SkillKey.EVENT_ID, id);
		json_.Add(SkillKey.DATA, new JsonValue());
	}

	int Get(string key)
	{
		return json_.Get(key).GetInt();
	}

	void Set(string key, bool value)
	{
		json_.Add(key, value ? 1 : 0);
	}

	public int GetCastId() { return Get(SkillKey.CAST_ID); }
	public void SetCastId(int castId) { json_.Add(SkillKey.CAST_ID, castId); }
	public new TBEventType GetType() { return (TBEventType)Get(SkillKey.EVENT_TYPE); }
	public int GetId() { return Get(SkillKey.EVENT_ID); }
	public int GetTarget() { return Get(SkillKey.TARGET_KEY); }
	public void SetTarget(int target) { json_.Add(SkillKey.TARGET_KEY, target); }
	public int GetHpOffset() { return Get(SkillKey.HP_OFFSET); }
	public void SetHpOffset(int hpOffset) { json_.Add(SkillKey.HP_OFFSET, hpOffset); }
	public int GetHp() { return Get(SkillKey.HP_KEY); }
	public void SetHp(int hp) { json_.Add(SkillKey.HP_KEY, hp); hpOrder_ = ++hpCount_; }
	/// <summary>The order of the SetHp calls of all events: a greater one holds a newer hp (0: read from JSON).</summary>
	public int GetHpOrder() { return hpOrder_; }
	public bool IsDodge() { return Get(SkillKey.IS_DODGE) != 0; }
	public void SetDodge(bool value) { Set(SkillKey.IS_DODGE, value); }
	public bool IsCrit() { return Get(SkillKey.IS_CRIT) != 0; }
	public void SetCrit(bool value) { Set(SkillKey.IS_CRIT, value); }
	public bool IsBlockHurt() { return Get(SkillKey.IS_BLOCKHURT) != 0; }
	public void SetBlockHurt(bool value) { Set(SkillKey.IS_BLOCKHURT, value); }
	public bool IsImmune() { return Get(SkillKey.IS_IMMUNE) != 0; }
	public void SetImmune(bool value) { Set(SkillKey.IS_IMMUNE, value); }
	public bool IsRevive() { return Get(SkillKey.IS_REVIVE) != 0; }
	public void SetRevive(bool value) { Set(SkillKey.IS_REVIVE, value); }
	public int GetComboCount() { return Get(SkillKey.COMBOCOUNT); }
	public void SetComboCount(int count) { json_.Add(SkillKey.COMBOCOUNT, count); }
	public JsonValue GetData() { return json_.Get(SkillKey.DATA); }
	public void SetData(JsonValue data) { json_.Add(SkillKey.DATA, data); }
	/// <summary>Nothing shows the skill's name.</summary>
	public void SetSkillName(string name) { }

	/// <summary>Slow motion steps that only play in the guide battle ask this.</summary>
	public bool IsGuide()
	{
		return TBBattleContext.GetInstance().GetBattleType() == TBBattleType.guideBattle;
	}

	public bool IsAoe()
	{
		return targetDatas_.Count > 1;
	}

	public List<TBSkillEvent> GetTargetDatas()
	{
		return targetDatas_;
	}

	public void AddTargetData(TBSkillEvent targetEvent)
	{
		targetDatas_.Add(targetEvent);
	}

	/// <summary>The hit that extras of the whole cast ride on: the last target's, or this one.</summary>
	public TBSkillEvent GetLastHit()
	{
		return targetDatas_.Count > 0 ? targetDatas_[targetDatas_.Count - 1] : this;
	}

	public TBSkillEvent GetExtra(string key)
	{
		TBSkillEvent extra;
		return extras_.TryGetValue(key, out extra) ? extra : null;
	}

	public void AddExtra(string key, TBSkillEvent extra)
	{
		extra.json_.Add(SkillKey.EXTRA_KEY, key);
		extras_[key] = extra;
	}

	public bool IsExtraEvent()
	{
		return json_.HasKey(SkillKey.EXTRA_KEY);
	}

	public string GetExtraKey()
	{
		return json_.Get(SkillKey.EXTRA_KEY).GetString();
	}

	public TBSkillEvent GetAttachEvent()
	{
		return attachEvent_;
	}

	/// <summary>A second attached cast rides on the first, and so on.</summary>
	public void SetAttachEvent(TBSkillEvent attachEvent)
	{
		if (attachEvent_ != null)
			attachEvent_.SetAttachEvent(attachEvent);
		else
			attachEvent_ = attachEvent;
	}

	/// <summary>True for this event, one of its target sub-events or one of its extras.</summary>
	public bool HasTargetSkillEvent(TBSkillEvent skillEvent)
	{
		return skillEvent == this || targetDatas_.Contains(skillEvent) || extras_.ContainsValue(skillEvent);
	}

	public JsonValue ToJson()
	{
		JsonValue json = JsonValue.Parse(json_.ToString());
		if (targetDatas_.Count > 0)
		{
			JsonValue targets = JsonValue.Array();
			foreach (TBSkillEvent target in targetDatas_)
				targets.Add(target.ToJson());
			json.Add(SkillKey.TARGET_DATA, targets);
		}
		if (extras_.Count > 0)
		{
			JsonValue extras = new JsonValue();
			foreach (KeyValuePair<string, TBSkillEvent> extra in extras_)
				extras.Add(extra.Key, extra.Value.ToJson());
			json.Add(SkillKey.EXTRA_DATA, extras);
		}
		if (attachEvent_ != null)
			json.Add(SkillKey.ATTACH_EVENT, attachEvent_.ToJson());
		return json;
	}

	/// <summary>The event that ToJson gave (a recorded cast, as the skill preview keeps them).</summary>
	public TBSkillEvent(JsonValue json)
	{
		json_ = JsonValue.Parse(json.ToString());
		json_.Remove(SkillKey.TARGET_DATA);
		json_.Remove(SkillKey.EXTRA_DATA);
		json_.Remove(SkillKey.ATTACH_EVENT);
		for (int i = 0; i < json.Get(SkillKey.TARGET_DATA).GetLength(); i++)
			AddTargetData(new TBSkillEvent(json.Get(SkillKey.TARGET_DATA).Get(i)));
		foreach (string key in json.Get(SkillKey.EXTRA_DATA).GetKeys())
			AddExtra(key, new TBSkillEvent(json.Get(SkillKey.EXTRA_DATA).Get(key)));
		if (!json.Get(SkillKey.ATTACH_EVENT).IsNull())
			attachEvent_ = new TBSkillEvent(json.Get(SkillKey.ATTACH_EVENT));
	}
}
