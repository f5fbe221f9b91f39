/*
 * The battle cameras. The percentage is the player's camera position on its track, -1 while unset.
 * The battle's camera controller hands in the 3D camera and the camera node's UI, mask and flicker
 * cameras; a skill may show through a camera of its own for a while (the current 3D camera).
 */
using UnityEngine;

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

	public Camera camera3D;
	public Camera battleUICamera;
	public Camera maskCamera;
	public Camera flickerCamera;
	Camera curCamera3D_;
	int cullMask_ = -1;
	float uiFieldOfView_;

	/// <summary>The battle's cameras: camera3D, and the node's cameras named BattleUICamera, MaskCamera,
	/// FlickerCamera. camera3D's culling mask and the UI camera's view are kept to go back to.</summary>
	public void InitBattleCameras(Camera camera, GameObject cameraNode)
	{
		camera3D = curCamera3D_ = camera;
		cullMask_ = camera.cullingMask;
		foreach (Camera c in cameraNode.GetComponentsInChildren<Camera>(true))
		{
			if (c.name == "BattleUICamera")
				battleUICamera = c;
			else if (c.name == "MaskCamera")
				maskCamera = c;
			else if (c.name == "FlickerCamera")
				flickerCamera = c;
		}
		uiFieldOfView_ = battleUICamera.fieldOfView;
	}

	public Camera GetCurCamera3D()
	{
		return curCamera3D_;
	}

	public void SetCurCamera3D(Camera camera)
	{
		curCamera3D_ = camera;
	}

	public void ResetCurCamera3D()
	{
		curCamera3D_ = camera3D;
	}

	/// <summary>Turns the battle's own 3D and UI cameras on or off (while a skill shows through its own).</summary>
	public void EnableAllCameras(bool enable)
	{
		camera3D.enabled = enable;
		battleUICamera.enabled = enable;
	}

	/// <summary>camera3D's culling mask as the battle set it.</summary>
	public int GetCullMask()
	{
		return cullMask_;
	}

	public void SetMaskColor(Color color)
	{
		maskCamera.backgroundColor = color;
	}

	/// <summary>The UI camera takes the current 3D camera's view while a mask shows, its own after.</summary>
	public void ChangeBUICamerFV(bool isRecovery)
	{
		battleUICamera.fieldOfView = isRecovery ? uiFieldOfView_ : curCamera3D_.fieldOfView;
	}
}
