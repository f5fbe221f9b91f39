/*
 * Resolves and instantiates battle effect prefabs for skills, suit skills, extra effects and buffs
 * through one shared instance. A skill id maps to a per-caster skill set bundle ("TBDSkillSet"
 * plus a caster id cut from the skill id). That bundle's GoContainer holds prefabs named TBDSkill
 * plus the id, with an optional _camera variant. The PreLoad coroutines load the same bundles
 * asynchronously ahead of creation. Each creator tries an editor preview object first, then
 * container or standalone prefabs, then a default, and parents the copy under the given object
 * with NGUITools.AddChild, returning its TBDSkillPlayer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDSkillViewFactory
{
	#region field

	private const string SKILL_PREFIX = "TBDSkill";
	private const string BUFF_PLAY_PREFIX = "TBDBuffPlay";
	private const string BUFF_LOOP_PREFIX = "TBDBuffLoop";
	private const string SUIT_SKILL_PREFIX = "TBDSuitSkill";
	private const string EXTRA_KEY_PREFIX = "TBDSkillExtra";

	private const string SUIT_SKILL_DEFAULT = "TBDSuitSkillDefault";
	private const string BUFF_PLAY_DEFAULT = "TBDBuffPlayDefault";
	private const string LONG_SINGLE_SKILL = "TBDSkillLong";
	private const string SINGLE_SKILL = "TBDSkillSingle";
	private const string ARTIFACT_START = "TBDSkillArtifactStart";
	private const string EXTRA_KEY_DEFAULT = "TBDSkillExtraDefault";

	private const string BUFF_LOOP_CONTAINER	= "TBDBuffLoopContainer";
	private const string CAMERA_POSTFIX = "_camera";

	/// <summary>
	/// Created on the first GetInstance call and shared afterwards; the factory keeps no per-battle
	/// state apart from isInitFinish.
	/// </summary>
	private static TBDSkillViewFactory instance_;
	private GoContainer mBuffLoopObjContainer;

	/// <summary>
	/// False until PreLoadBuffLoopContainer has loaded the container; IsInitFinish lets callers
	/// poll it.
	/// </summary>
	private bool isInitFinish = false;
	#endregion

	public TBDSkillViewFactory ()
	{
	}

	public static TBDSkillViewFactory GetInstance()
	{
		if(instance_ == null)
		{
			instance_ = new TBDSkillViewFactory();
		}
		return instance_;
	}

	public GameObject CreateBox()
    {
		return AssetBundleLoad.Instance.CreateGameObject("box");
    }

	/// <summary>
	/// The container load is synchronous, so the flag is already true before the single yield. The
	/// container gets scene priority, while skill bundles get player priority.
	/// </summary>
	public IEnumerator PreLoadBuffLoopContainer(){
		isInitFinish = false;
		AssetBundleLoad.Instance.LoadObject<GameObject>(BUFF_LOOP_CONTAINER, ".prefab");
		AssetBundleLoad.Instance.SetObjPriority (BJABPriority.scene , BUFF_LOOP_CONTAINER);
		isInitFinish = true;
		yield return 1;
	}

	public bool IsInitFinish(){
		return isInitFinish;
	}

	/// <summary>
	/// Cuts the caster id from the leading digits of the skill id. Ids between 8800000 and
	/// 70000000, or above 880000000, keep six digits; ids below 10000 keep one; all others keep
	/// five. For example 700011, from GetSkillId(70001, 1), gives 70001. Ids of 10000 or more need
	/// at least five digits for Substring to succeed, which positive ids have.
	/// </summary>
	private int GetCastPlayerId(int skillId)
	{
		//suitskill ?
		if ((skillId > 8800000 && skillId < 70000000) || (skillId > 880000000))
		{
			return int.Parse(skillId.ToString().Substring(0, 6));
		}
		if(skillId < 10000)//Artifact
		{
			return int.Parse(skillId.ToString().Substring(0, 1));
		}
		return int.Parse(skillId.ToString().Substring(0, 5));
	}

	private string GetSkillPlayerStr(int skillId)
	{
		return "TBDSkillSet" + GetCastPlayerId(skillId);
	}

	private string GetSuitSkillStr(int skillId)
	{
		return "TBDSuitSet" + skillId;
	}

	//---------PreLoad Skill ResObject
	public IEnumerator PreLoadSkillObject(int skillId, bool isSuitSkill = false)
	{
		// The caster's skill set bundle is loaded first. For suit skills the second load is the
		// suit set chosen by the last digit (700013 loads TBDSuitSet3) instead of a TBDSkill
		// prefab.
		string skillPlayerStr = GetSkillPlayerStr(skillId);
		yield return BJABManager.GetInstance().StartCoroutine(AssetBundleLoad.Instance.LoadGameObjectAsync(skillPlayerStr));
		AssetBundleLoad.Instance.SetObjPriority(BJABPriority.player, skillPlayerStr);
		string skillObjStr = GetSkillPath(skillId);
		if(isSuitSkill)
		{
			skillObjStr = GetSuitSkillStr(skillId % 10);
		}

		BJDebug.Log("preload: skill object" + skillObjStr + "at " + Time.realtimeSinceStartup);
		yield return BJABManager.GetInstance().StartCoroutine(AssetBundleLoad.Instance.LoadGameObjectAsync(skillObjStr));
		AssetBundleLoad.Instance.SetObjPriority(BJABPriority.player, skillObjStr);
	}

	public TBDSkillPlayer CreateExtraSkillPlayer(int skillId, GameObject parent)
	{
		// Falls back to the shared default extra effect when no prefab is named for this id.
		GameObject skillPrefab = InitSkillObj(EXTRA_KEY_PREFIX + skillId);
		if(skillPrefab == null)
		{
			skillPrefab = InitSkillObj(EXTRA_KEY_DEFAULT);
		}
		GameObject obj = NGUITools.AddChild(parent, skillPrefab);
		return obj.GetComponent<TBDSkillPlayer>();
	}

    /// <summary>
    /// Creates the skill player.
    /// </summary>
    /// <returns>The skill player.</returns>
    /// <param name="skillId">Skill identifier. Hero standard skill == heroId.Substr(0,5) + skillNum.Substr(5,1)</param>
    /// <param name="parent">Parent.</param>
	public TBDSkillPlayer CreateSkillPlayer(int skillId, GameObject parent, bool isCameraSkill)
	{
		string skillPlayerStr = GetSkillPlayerStr(skillId);

		GameObject skillPlayerPrefab = AssetBundleLoad.Instance.LoadObject<GameObject> (skillPlayerStr, ".prefab");
		GameObject skillPrefab = null;
		// A preview object registered in the editor wins: clearing skillPlayerPrefab skips the
		// container lookup below, so the preview object is not overwritten.
		if(EditorSkillOnPlaying.instance != null)
		{
			skillPrefab = EditorSkillOnPlaying.instance.GetSkillObj(GetSkillPath(skillId) + (isCameraSkill ? CAMERA_POSTFIX : string.Empty));
			if(skillPrefab != null) skillPlayerPrefab = null;
		}
		//赓取技能预制体的地方
		if(skillPlayerPrefab != null)
		{
			GoContainer skillContainer = skillPlayerPrefab.GetComponent<GoContainer>();
			skillPrefab = skillContainer.GetPrefab(GetSkillPath(skillId) + (isCameraSkill ? CAMERA_POSTFIX : string.Empty));
		}
		// Next a standalone prefab with the same name is tried outside any set.
		if(skillPrefab == null)
		{
			skillPrefab = InitSkillObj(GetSkillPath(skillId) + (isCameraSkill ? CAMERA_POSTFIX : string.Empty));
		}
		// Defaults: ids in 8800000–8899999 that do not end in 9 use ARTIFACT_START, even for
		// camera requests. Ids ending in 9 and all other ids first retry once without the camera
		// postfix, then use SINGLE_SKILL. The recursion ends because the retry passes false.
		if(skillPrefab == null)
		{
			if(skillId > 8800000 && skillId < 8899999)
			{
				if(skillId % 10 != 9)
				{
					skillPrefab = InitSkillObj(ARTIFACT_START);
				}
				else
				{
					if(isCameraSkill)
					{
						return CreateSkillPlayer(skillId, parent, false);
					}
					skillPrefab = InitSkillObj(SINGLE_SKILL);
				}
			}
			else
			{
				if(isCameraSkill)
				{
					return CreateSkillPlayer(skillId, parent, false);
				}
				skillPrefab = InitSkillObj(SINGLE_SKILL);
			}
		}
		//Ref
		TBDSkillRef skillRef = skillPrefab.GetComponent<TBDSkillRef>();
		if (skillRef != null) {
			skillPrefab = skillRef.realSkillObj;
		}

		GameObject skillPlayer = NGUITools.AddChild(parent, skillPrefab);
		return skillPlayer.GetComponent<TBDSkillPlayer>();
	}


	/// <summary>
	/// Maps a suit skill to a shared id from its last digit, e.g. 700013 gives 3 + 1500 = 1503.
	/// </summary>
	private int GetMapSuitSkillId(int skillId)
	{
		return skillId % 10 + 1500;
	}

	private string GetSuitSkillPath(int skillId)
	{
		return SUIT_SKILL_PREFIX + skillId;
	}

    /// <summary>
    /// Creates the suit skill player.
    /// </summary>
    /// <returns>The suit skill player.</returns>
    /// <param name="skillId">Skill identifier.  roleId.Substr(0, 5) + suitSkillNum.Substr(9, 1)</param>
    /// <param name="parent">Parent.</param>
    public TBDSkillPlayer CreateSuitSkillPlayer(int skillId, GameObject parent, bool isCameraSkill)
    {
        //for suit skill, suiteId from 700010 to 700019.
        string skillPlayerStr = GetSuitSkillStr(skillId % 10);
        // The set comes from the last digit alone, so 700013 and 700023 share TBDSuitSet3.
        GameObject skillPlayerPrefab = AssetBundleLoad.Instance.LoadObject<GameObject>(skillPlayerStr, ".prefab");

        GameObject skillPrefab = null;
        if(EditorSkillOnPlaying.instance != null)
        {
			skillPrefab = EditorSkillOnPlaying.instance.GetSkillObj(GetSuitSkillPath(skillId) + (isCameraSkill ? CAMERA_POSTFIX : string.Empty));
			if (skillPrefab != null) {
				skillPlayerPrefab = null;
			}
        }
		BJDebug.Log ("suit skill id " + GetSuitSkillPath(skillId) + (isCameraSkill ? CAMERA_POSTFIX : string.Empty));
        // Within the set, the id-specific TBDSuitSkill700013 is tried before the shared
        // TBDSuitSkill1503.
        if (skillPlayerPrefab != null)
        {
            GoContainer skillContainer = skillPlayerPrefab.GetComponent<GoContainer>();
            //it is a suit skill
			skillPrefab = skillContainer.GetPrefab(GetSuitSkillPath(skillId) + (isCameraSkill ? CAMERA_POSTFIX : string.Empty));
			if (skillPrefab == null) {
				skillPrefab = skillContainer.GetPrefab (GetSuitSkillPath (GetMapSuitSkillId (skillId)) + (isCameraSkill ? CAMERA_POSTFIX : string.Empty));
			}
        }
		BJDebug.Log ("id is " + GetSuitSkillPath(skillId) + (isCameraSkill ? CAMERA_POSTFIX : string.Empty));
        // Unlike CreateSkillPlayer, this path has no standalone lookup and no TBDSkillRef
        // redirect. A missing camera variant retries without the postfix; otherwise the suit
        // default is used.
        if (skillPrefab == null)
        {
			if (isCameraSkill) {
				return CreateSuitSkillPlayer (skillId, parent, false);
			}
            skillPrefab = InitSkillObj(SUIT_SKILL_DEFAULT);
        }
        GameObject skillPlayer = NGUITools.AddChild(parent, skillPrefab);
        return skillPlayer.GetComponent<TBDSkillPlayer>();
	}

	public TBDSkillPlayer CreateBuffPlayPlayer(string skillId, GameObject parent)
	{
		GameObject skillPrefab = InitSkillObj(BUFF_PLAY_PREFIX + skillId);
		if(skillPrefab == null)
		{
			skillPrefab = InitSkillObj(BUFF_PLAY_DEFAULT);
		}
		GameObject obj = NGUITools.AddChild(parent, skillPrefab);
		return obj.GetComponent<TBDSkillPlayer>();
	}

	public GameObject CreateBuffLoopGo(int eventId, GameObject parent)
	{
		string name = BUFF_LOOP_PREFIX + eventId;
		
		// With asset bundles, the loop effect must be a prefab inside the buff loop container;
		// without them it is loaded directly by name. Either way null is returned when it is
		// missing, so callers must check.
		if (PlatformMetaData.Instance.isUseAssetBundle) {
			GameObject go = null;
			GameObject containerGo = AssetBundleLoad.Instance.LoadObject<GameObject>(BUFF_LOOP_CONTAINER, ".prefab");
			GoContainer goContainer = containerGo.GetComponent<GoContainer>();
			if(goContainer == null){
				BJDebug.LogError("buff loop obj container could not be found " );
				return null;
			}
			go = goContainer.GetPrefab(name);
			if(go != null){
				return NGUITools.AddChild(parent, go);
			}
			return null;
		} else {
			GameObject skillPrefab = InitSkillObj (name);
			if (skillPrefab != null) {
				return NGUITools.AddChild (parent, skillPrefab);
			}
			return null;
		}

	}

	/// <summary>
	/// Packs the skill number into the last decimal digit: agentId 70001 and skillNum 1 give
	/// 700011. A skillNum outside 0–9 carries into the agent digits.
	/// </summary>
	public int GetSkillId(int agentId, int skillNum)
	{
		return agentId * 10 + skillNum;
	}
	//技能id为 roleId.Substr(0,5) + skillNum.Substr(9, 1)
	private string GetSkillPath(int skillId)
	{
		return SKILL_PREFIX + skillId;
	}

	protected GameObject InitSkillObj(string skillName)
    {
		return AssetBundleLoad.Instance.LoadObject<GameObject>(skillName, ".prefab");
    }
}
