/*
 * Holds skill prefab copies for the editor preview, keyed by object name, and publishes itself
 * through the static instance when it wakes. The factories check instance first, and any object
 * GetSkillObj returns overrides the asset bundle lookup for that skill. AddSkillObj resets the
 * held objects, records the role id and renames mSkillStartNameGo to TBDSkill plus that id. It
 * must run after Awake, which creates that object.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using enum2int ;

public class EditorSkillOnPlaying : MonoBehaviour
{
	public static EditorSkillOnPlaying instance;
	public bool AllSave;
	public GameObject mSkillStartNameGo;
	public List<GameObject> skillObjs = new List<GameObject>();
	public Dictionary<string, GameObject> dic = new Dictionary<string, GameObject>();
	
	public string SKILL_PREFAB_PATH = "Assets/ResInner/skill/0prefab/";
	public string SKILL_SET_PATH = "Assets/Res/precached/effect/_battle/player_skill/";
	
	public int mRoid;
	private void Awake()
	{
		instance = this;
		mSkillStartNameGo = new GameObject("TBDSkill");
	}

	public void AddSkillObj(int[] skillIds, int roldid)
	{
		// Destroy is deferred to the end of the frame, so indexing children by i stays valid while
		// this loop runs.
		for (int i = 0; i < this.transform.childCount; i++)
		{
			Destroy(this.transform.GetChild(i).gameObject);
		}
		skillObjs.Clear();
		dic.Clear();
		for (int i = 0; i < skillIds.Length; i++)
		{
			string prefabSkillPath = SKILL_PREFAB_PATH + "TBDSkill" + skillIds[i] + ".prefab";
			GameObject obj = AssetBundleLoad.Instance.LoadObject<GameObject>(prefabSkillPath.Replace(".prefab", string.Empty), ".prefab");
			if (obj == null) { continue; }
			GameObject go = NGUITools.AddChild(this.gameObject, obj);
			go.name = go.name.Replace("(Clone)", string.Empty);
			skillObjs.Add(go);
			dic.Add(go.name, go);
		}
		
		for (int i = 0; i < skillIds.Length; i++)
		{
			string prefabSkillPath = SKILL_PREFAB_PATH + "TBDSkill" + skillIds[i] + "_camera.prefab";
			GameObject obj = AssetBundleLoad.Instance.LoadObject<GameObject>(prefabSkillPath.Replace(".prefab", string.Empty), ".prefab");
			if (obj == null) { continue; }
			GameObject go = NGUITools.AddChild(this.gameObject, obj);
			go.name = go.name.Replace("(Clone)", string.Empty);
			skillObjs.Add(go);
			dic.Add(go.name, go);
		}
		mRoid = roldid;
		mSkillStartNameGo.name = "TBDSkill"+roldid;
	}

	public int GetRoid()
	{
		return mRoid;
	}

	/// <summary>
	/// Returns null on a miss, which makes the factory fall back to its asset bundle lookup; keys
	/// are the names the factory asks for, such as TBDSkill700011 or TBDSkill700011_camera.
	/// </summary>
	public GameObject GetSkillObj(string skillName)
	{
		if (dic.ContainsKey(skillName))
		{
			return dic[skillName];
		}
		return null;
	}
}
