/*
 * The application's housekeeping: freeing the assets that nothing uses any more.
 */
public class ApplicationManager
{
	static ApplicationManager instance_;

	public static ApplicationManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new ApplicationManager();
		return instance_;
	}

	/// <summary>The prefabs stay loaded here (AssetBundleLoad never unloads), so there is nothing to free.</summary>
	public void UnloadUnusedAssets()
	{
	}
}
