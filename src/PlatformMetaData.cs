/*
 * What the build runs on: here the prefabs are read one by one (no asset bundles).
 */
public class PlatformMetaData
{
	static PlatformMetaData instance_;

	public bool isUseAssetBundle;

	public static PlatformMetaData Instance
	{
		get
		{
			if (instance_ == null)
				instance_ = new PlatformMetaData();
			return instance_;
		}
	}
}
