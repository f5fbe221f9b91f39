/*
 * One row of GameConfigFishScene: a fishing scene's limits (bullets, time in seconds, treasures) and
 * the tuning of its cannon, read from the same row.
 */
public class FishSceneConfig
{
	public int id_;
	public int bulletMaxCount_;
	public int maxFishTime_;
	public int treasureCount_;
	public FishCannonConfig cannonConfig_ = new FishCannonConfig();

	public void Init(JsonValue json)
	{
		id_ = json.Get("sceneId").GetInt();
		bulletMaxCount_ = json.Get("bulletMaxCount").GetInt();
		maxFishTime_ = json.Get("maxFishTime").GetInt();
		treasureCount_ = json.Get("treasureCount").GetInt();
		cannonConfig_.Init(json);
	}
}
