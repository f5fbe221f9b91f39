/*
 * The battle cameras. The percentage is the player's camera position on its track, -1 while unset.
 */
public class CameraManager
{
	static CameraManager instance_;
	float percentage_ = -1;

	public static CameraManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new CameraManager();
		return instance_;
	}

	public void SetCameraPercentage(float percentage)
	{
		percentage_ = percentage;
	}

	public float GetCameraPercentage()
	{
		return percentage_;
	}
}
