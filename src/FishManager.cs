/*
 * The fishing scene's controller (on the FishScene prefab). Init starts the session of a scene: the
 * one kept in the player's log when the log is as the game wrote it, else a new one (SetupSave).
 * A tap on the touch zone turns the cannon towards the tapped point of the sea (the sea camera's view)
 * and fires a bullet along it (one every cannonCd seconds while bullets last); a fish group swims in
 * every groupInterval seconds; the session is kept in the log after each shot and catch, and committed
 * (FishCommitHelper) once the time runs out, or the bullets have and no bullet or net is left (the
 * ones left then are dropped). The commit's result is shown in a tip that goes back to the main scene.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class FishManager : MonoBehaviour
{
	public const string FISH_CONFIG_PATH = "GameConfigFish";

	static FishManager instance_;

	public GameObject preBullet;
	public GameObject cannon;
	public Transform toolHolder;
	public GameObject touchZone;
	public Camera seaCamera;
	public FishGroupManager groupManager;
	public FishPathParam[] paths;
	public float groupInterval = 4f;
	public UILabel infoLabel;

	FishSceneConfig sceneConfig_;
	Dictionary<int, FishConfig> fishConfigs_;
	readonly FishInfo fishInfo_ = new FishInfo();
	FishCommitHelper commitHelper_;
	string userId_;
	float nextFireTime_;
	float nextGroupTime_;

	public static FishManager GetInstance()
	{
		return instance_;
	}

	void Awake()
	{
		instance_ = this;
	}

	public void Init(int sceneId)
	{
		sceneConfig_ = FishConfigManager.GetInstance().GetSceneConfig(sceneId);
		if (sceneConfig_ == null)
		{
			BJDebug.LogError("FishManager: no fish scene " + sceneId);
			return;
		}
		fishConfigs_ = BJUtility.LoadConfigById(FISH_CONFIG_PATH, json =>
		{
			FishConfig config = new FishConfig();
			config.Init(json);
			return config;
		});
		userId_ = PlayerInfo.GetInstance().GetGpId();
		string log = GlobalConfig.GetFishLogPath(userId_, sceneId);
		JsonValue saved = ConfigFileManager.GetInstance().IsMd5Match(log) ? JsonValue.Parse(File.ReadAllText(log)) : new JsonValue();
		if (!saved.HasKey(FishInfo.INFO_KEY_KEY))
			saved = FishInfo.SetupSave(System.Guid.NewGuid().ToString("N"), sceneId);
		fishInfo_.Load(saved);
		SaveLog();
		UIEventListener.Get(touchZone).onClick = OnTouch;
	}

	public FishCannonConfig GetFishCannonConfig()
	{
		return sceneConfig_.cannonConfig_;
	}

	public FishSceneConfig GetFishSceneConfig()
	{
		return sceneConfig_;
	}

	public Transform GetToolHolder()
	{
		return toolHolder;
	}

	public FishInfo GetFishInfo()
	{
		return fishInfo_;
	}

	public FishConfig GetFishConfig(int fishId)
	{
		return fishConfigs_[fishId];
	}

	/// <summary>Writes the session to the player's log and records the log's MD5.</summary>
	public void SaveLog()
	{
		string log = GlobalConfig.GetFishLogPath(userId_, fishInfo_.GetSceneId());
		BJUtility.WriteJsonToFile(fishInfo_.Save(), log);
		ConfigFileManager.GetInstance().AddMd5File(log);
	}

	void Update()
	{
		if (sceneConfig_ == null || commitHelper_ != null)
			return;
		fishInfo_.CutDownTime(Time.deltaTime);
		if (Time.time >= nextGroupTime_)
		{
			nextGroupTime_ = Time.time + groupInterval;
			FishGroup group = groupManager.GetGroup(groupManager.GetPreGroup().id).GetComponent<FishGroup>();
			group.StartSwim(paths[Random.Range(0, paths.Length)], group.GetZSize(), 1f);
		}
		infoLabel.text = string.Format(LanguageManager.GetInstance().GetText("fish_info_label"),
			fishInfo_.GetScore(), fishInfo_.GetRemainBullet(), fishInfo_.GetRemainTime());
		if (fishInfo_.IsNoTime() || (fishInfo_.IsFinish() && toolHolder.childCount == 0))
		{
			SaveLog();
			BJUtility.ClearChild(toolHolder.gameObject);
			commitHelper_ = new FishCommitHelper(fishInfo_, userId_);
			commitHelper_.SetFinishCallback(OnCommitFinish);
			commitHelper_.Send();
		}
	}

	void OnTouch(GameObject go)
	{
		if (commitHelper_ != null || fishInfo_.IsFinish() || Time.time < nextFireTime_)
			return;
		nextFireTime_ = Time.time + GetFishCannonConfig().cannonCD_;
		fishInfo_.DecBullets();
		// The cannon turns towards the touched point of the sea, in the tool holder's plane where bullets fly.
		Vector3 to = Quaternion.Inverse(toolHolder.rotation) * (seaCamera.ScreenToWorldPoint(Input.mousePosition) - cannon.transform.position);
		cannon.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(-to.x, to.y) * Mathf.Rad2Deg);
		FishBullet.Create(preBullet, cannon);
		SaveLog();
	}

	void OnCommitFinish(JsonValue json)
	{
		FishTipPanelController.Create(commitHelper_.ReturnMainScene,
			string.Format(LanguageManager.GetInstance().GetText("fish_commit_score_tip"), json.Get("score").GetInt()));
	}
}
