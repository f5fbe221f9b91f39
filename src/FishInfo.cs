/*
 * Tracks one fishing session: its key, scene, score, remaining and used bullets and time, treasure
 * count, cannon rate and per-species catch counts. Init starts a session from scene settings, and
 * Load restores one from the JSON that Save writes or SetupSave seeds. Gameplay then calls
 * DecBullets, CutDownTime, AddScore and IncFishCount. Numeric fields pass through Encode and
 * Decode, which return their input unchanged, so stored values equal the plain counts.
 */
using System.Collections.Generic;

public class FishInfo {

    public static string INFO_KEY_KEY = "id";
    public static string SCENE_KEY = "sceneId";
    public static string SCORE_KEY = "score";
    public static string CANNON_RATE_KEY = "cannonRate";
    public static string REMAIN_BULLET_KEY = "remainBullet";
    public static string FISH_COUNTS_KEY = "fishs";
    public static string TREASURE_COUNT_KEY = "treasureCount";
    public static string MAX_TIME_KEY = "maxFishTime";
    public static string USED_BULLET_KEY = "usedBullet";
    public static string USED_FISH_TIME_KEY = "usedFishTime";

    private string key_;
    private int sceneId_;
    private int score_;
    private int remainBullet_;
    private int treasureCount_;
    private float remainTime_;

    private JsonValue material_;
    
    private System.Collections.Generic.Dictionary<int, int> fishCountMap_ = new System.Collections.Generic.Dictionary<int, int>();
    private int usedBullet_;
    private float usedTime_;
    private int redundancy_;
    private float cannonRate_ = 1.0f;

    public void Init(FishSceneConfig fishSceneConfig, string key, float cannonRate)
    {
        key_ = key;
        sceneId_ = fishSceneConfig.id_;
        fishCountMap_.Clear();
        // A random number from 234 to 9999, changed on every Init or Load, that is appended at the
        // end of GetCheckInfo.
        redundancy_ = UnityEngine.Random.Range(234, 10000);

        remainBullet_ = fishSceneConfig.bulletMaxCount_;
        remainBullet_ = Encode(remainBullet_);

        cannonRate_ = cannonRate;
        
        score_ = Encode(score_);

        treasureCount_ = fishSceneConfig.treasureCount_;

        remainTime_ = Encode(fishSceneConfig.maxFishTime_ * 1.0f);
        
        // Remaining bullets start at the scene maximum, so used bullets and used time both start
        // at zero here.
        usedBullet_ = fishSceneConfig.bulletMaxCount_ - remainBullet_;
        usedTime_ = Encode(fishSceneConfig.maxFishTime_ * 1.0f) - remainTime_;
    }
    
    public void Load(JsonValue json)
    {
        redundancy_ = UnityEngine.Random.Range(234, 10000);

        key_ = json.Get(INFO_KEY_KEY).GetString();
        sceneId_ = json.Get(SCENE_KEY).GetInt();
        score_ = Encode(json.Get(SCORE_KEY).GetInt());
        cannonRate_ = json.Get(CANNON_RATE_KEY).GetFloat();
        treasureCount_ = json.Get(TREASURE_COUNT_KEY).GetInt();
        // A rate above 2.0 is set to 0, which the next check then turns into 1.0; for example, 3.5
        // and 0.05 both load as 1.0.
        if (cannonRate_ > 2.0F)
        {
            BJDebug.LogError("fake cannon rate");
            cannonRate_ = 0; // 异常参数
        }

        if (cannonRate_ < 0.1f)
        {
            cannonRate_ = 1.0f;
        }

        remainBullet_ = Encode(json.Get(REMAIN_BULLET_KEY).GetInt());
        // The MAX_TIME_KEY entry holds remaining time: SetupSave seeds it with the scene limit,
        // and Save writes the current remaining time back under it.
        remainTime_ = Encode(json.Get(MAX_TIME_KEY).GetFloat());
        // GetRemainTime truncates to int, so any saved remaining time below 1 second, such as 0.6,
        // is reset to 240.
        if (IsNoTime())
        {
            remainTime_ = Encode(240.0f);
        }

        usedBullet_ = Encode(json.Get(USED_BULLET_KEY).GetInt());
        usedTime_ = Encode(json.Get(USED_FISH_TIME_KEY).GetFloat());
        JsonValue counts = json.Get(FISH_COUNTS_KEY);
        fishCountMap_.Clear();
        if (counts.IsNull())
        {
            return;
        }
        
        string[] keys = counts.GetKeys();
        foreach (string key in keys)
        {
            // JSON object keys are strings, so each fish id is parsed back to int; int.Parse
            // throws on a key that is not a number.
            int fishId = Encode(int.Parse(key));
            int fishCount = Encode(counts.Get(key).GetInt());
            fishCountMap_[fishId] = fishCount;
        }
    }

    public static JsonValue SetupSave(string key, int sceneId)
    {
        // GetSceneConfig returns null for an unknown scene id, and reading its fields then throws
        // NullReferenceException.
        FishSceneConfig fishSceneConfig = FishConfigManager.GetInstance().GetSceneConfig(sceneId);

        JsonValue json = new JsonValue();
        json.Add(INFO_KEY_KEY, key);
        json.Add(SCENE_KEY, fishSceneConfig.id_);
        json.Add(MAX_TIME_KEY, fishSceneConfig.maxFishTime_ * 1.0F);
        json.Add(REMAIN_BULLET_KEY, fishSceneConfig.bulletMaxCount_);
        json.Add(TREASURE_COUNT_KEY, fishSceneConfig.treasureCount_);
        json.Add(USED_BULLET_KEY, 0);
        json.Add(USED_FISH_TIME_KEY, 0);
        return json;
    }

    public JsonValue Save()
    {
        JsonValue json = new JsonValue();
        json.Add(INFO_KEY_KEY, key_);
        json.Add(SCENE_KEY, sceneId_);
        json.Add(CANNON_RATE_KEY, cannonRate_);
        json.Add(SCORE_KEY, Decode(score_));
        json.Add(REMAIN_BULLET_KEY, Decode(remainBullet_));
        json.Add(TREASURE_COUNT_KEY, treasureCount_);
        json.Add(MAX_TIME_KEY, Decode(remainTime_));
        json.Add(USED_BULLET_KEY, Decode(usedBullet_));
        json.Add(USED_FISH_TIME_KEY, Decode(usedTime_));

        JsonValue fishCounts = new JsonValue();
        foreach (KeyValuePair<int, int> pair in fishCountMap_)
        {
            // Species with a zero count are left out, so a saved session lists only fish that were
            // actually caught.
            int count = Decode(pair.Value);
            if (count == 0)
            {
                continue;
            }

            fishCounts.Add(Decode(pair.Key) + "", count);
        }
        json.Add(FISH_COUNTS_KEY, fishCounts);

        return json;
    }

    public string GetCheckInfo()
    {
        // Values are appended with no separators, so scene 3 and score 12 produce "312..."; catch
        // counts follow in dictionary order, and the random redundancy_ ends the string.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(sceneId_);
        sb.Append(score_);
        sb.Append(cannonRate_);
        sb.Append(remainBullet_);
        sb.Append(treasureCount_);
        sb.Append(usedBullet_);
        foreach (KeyValuePair<int, int> pair in fishCountMap_)
        {
            sb.Append(pair.Key);
            sb.Append(pair.Value);
        }
        sb.Append(redundancy_);

        return sb.ToString();
    }

    public int GetRemainBullet()
    {
        return Decode(remainBullet_);
    }

    public int GetFishCount(int id)
    {
        int decodeId = Encode(id);
        if (fishCountMap_.ContainsKey(decodeId))
        {
            return Decode(fishCountMap_[decodeId]);
        } 
        return 0;
    }

    public int IncFishCount(int id)
    {
        int decodeId = Encode(id);
        if (fishCountMap_.ContainsKey(decodeId))
        {
            int decodeFishCount = Decode(fishCountMap_[decodeId]) + 1;
            fishCountMap_[decodeId] = Encode(decodeFishCount);
        }
        else
        {
            fishCountMap_[decodeId] = Encode(1);
        }
        return Decode(fishCountMap_[decodeId]);
    }

    public int GetSceneId()
    {
        return sceneId_;
    }

    public string GetKey()
    {
        return key_;
    }

    /// <summary>
    /// 获得奖励点数
    /// </summary>
    /// <returns></returns>
    public int GetScore()
    {
        return Decode(score_);
    }

    public float GetCannonRate()
    {
        return cannonRate_;
    }

    public int GetUsedBullet()
    {
        return usedBullet_;
    }

    public long GetUsedTime()
    {
        // The cast drops the fraction: 12.9 seconds used is reported as 12.
        return (long)usedTime_;
    }

    /// <summary>
    /// 增加奖励点数
    /// </summary>
    /// <param name="score"></param>
    public int AddScore(int score)
    {
        // Decodes, adds and re-encodes the score; a negative argument lowers the total, and the
        // new sum is returned.
        int scoreDecode = GetScore() + score;
        score_ = Encode(scoreDecode);
        return scoreDecode;
    }

    private int Decode(int value)
    {
        return value;
    }

    private int Encode(int value)
    {
        return Decode(value);
    }

    private float Decode(float value)
    {
        return value;
    }

    private float Encode(float value)
    {
        return Decode(value);
    }

    /// <summary>
    /// 获得钱币的数量
    /// </summary>
    /// <returns></returns>
    public int GetTreasureCount()
    {
        return treasureCount_;
    }

    /// <summary>
    /// 减少钱币
    /// </summary>
    public void DecTreasureCount()
    {
        treasureCount_--;
    }

    public bool IsFinish()
    {
        return GetRemainBullet() <= 0;
    }

    public void DecBullets()
    {
        // Each shot moves one bullet from remaining to used, so their sum stays constant, which
        // FishCommitHelper.Send checks against the scene maximum.
        remainBullet_ = Encode(GetRemainBullet() - 1);
        usedBullet_ = Encode(GetUsedBullet() + 1);
    }

    public int GetRemainTime()
    {
        return (int)Decode(remainTime_);
    }

    public void CutDownTime(float deltaTime)
    {
        // Remaining and used time change by the same delta, so their sum stays at the starting
        // limit.
        float remainTime = Decode(remainTime_);
        remainTime -= deltaTime;
        remainTime_ = Encode(remainTime);

        float usedTime = Decode(usedTime_);
        usedTime += deltaTime;
        usedTime_ = Encode(usedTime);
    }

    public void SetNull()
    {
        // Clears the key, the catches and all bullet and time counters, but leaves score, scene,
        // cannon rate and treasure count as they are.
        key_ = string.Empty;
        fishCountMap_.Clear();
        remainBullet_ = Encode(0);
        remainTime_ = Encode(0);
        usedBullet_ = Encode(0);
        usedTime_ = Encode(0);
    }

    public void SetNoTime()
    {
        // Zeroing both makes IsFinish and IsNoTime true at once; the used counters are left
        // unchanged.
        remainBullet_ = Encode(0);
        remainTime_ = Encode(0);
    }

    public bool IsNoTime()
    {
        return GetRemainTime() <= 0;
    }
}
