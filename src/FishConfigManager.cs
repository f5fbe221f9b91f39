/// <summary>
/// A lazily created singleton that looks up scene settings by id.
/// </summary>
public class FishConfigManager
{
    private static string FISH_SCENE_CONFIG_PATH = "GameConfigFishScene";

    private static FishConfigManager instance_;
    private FishSceneConfig fishSceneConfig_ = new FishSceneConfig();

    public static FishConfigManager GetInstance()
    {
        if (instance_ == null)
        {
            instance_ = new FishConfigManager();
        }

        return instance_;
    }
    
    /// <summary>
    /// Reloads the whole scene config on every call and scans its "root" array in order. The first
    /// entry whose sceneId matches is parsed into a new FishSceneConfig, and null is returned when
    /// none matches.
    /// </summary>
    public FishSceneConfig GetSceneConfig(int sceneId)
    {
        JsonValue json = BJUtility.LoadJsonConfig(FISH_SCENE_CONFIG_PATH);
        JsonValue root = json.Get("root");
        for (int i = 0; i < root.GetLength(); i++)
        {
            JsonValue unitJson = root.Get(i);
            int unitSceneId = unitJson.Get("sceneId").GetInt();

            if (unitSceneId != sceneId)
            {
                continue;
            }

            FishSceneConfig fishScene = new FishSceneConfig();
            fishScene.Init(unitJson);
            return fishScene;
        }

        return null;
    }
}
