/*
 * Which eidolons show a tip dot: can be promoted, or have better equipment. It starts from the login
 * reply's "eidolonTips" part {promote:[ids], equip:[ids]} and follows the events
 * "eidolon_is_can_promote" and "equip_tip" (id, on).
 */
using System.Collections.Generic;

public class EidolonTipManager
{
	static EidolonTipManager instance_;
	readonly HashSet<int> promote_ = new HashSet<int>();
	readonly HashSet<int> equip_ = new HashSet<int>();

	EidolonTipManager()
	{
		EventNotificationCenter.GetInstance().AddListener<int, bool>("eidolon_is_can_promote", (id, on) => Set(promote_, id, on));
		EventNotificationCenter.GetInstance().AddListener<int, bool>("equip_tip", (id, on) => Set(equip_, id, on));
	}

	public static EidolonTipManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new EidolonTipManager();
		return instance_;
	}

	public void Init(JsonValue json)
	{
		for (int i = 0; i < json.Get("promote").GetLength(); i++)
			promote_.Add(json.Get("promote").Get(i).GetInt());
		for (int i = 0; i < json.Get("equip").GetLength(); i++)
			equip_.Add(json.Get("equip").Get(i).GetInt());
	}

	static void Set(HashSet<int> set, int id, bool on)
	{
		if (on)
			set.Add(id);
		else
			set.Remove(id);
	}

	public bool GetIsCanPromoteById(int id)
	{
		return promote_.Contains(id);
	}

	public bool GetEquipTipById(int id)
	{
		return equip_.Contains(id);
	}
}
