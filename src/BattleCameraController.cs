/*
 * The battle's main camera: with its camera node (the node's track and the UI, mask and flicker
 * cameras) it becomes the battle's 3D camera in CameraManager.
 */
using UnityEngine;

public class BattleCameraController : MonoBehaviour
{
	public void InitConfig(GameObject cameraNode)
	{
		CameraManager.GetInstance().InitBattleCameras(GetComponent<Camera>(), cameraNode);
	}
}
