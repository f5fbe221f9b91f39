/*
 * The UI's shared objects: the camera that shows 3D models in the UI (set by the scene that has one).
 */
using UnityEngine;

public class UIManager
{
	static UIManager instance_;

	public Camera camera3D;

	public static UIManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new UIManager();
		return instance_;
	}
}
