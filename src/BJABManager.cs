/*
 * The asset bundle loader's behaviour: the bundles' loading coroutines run on it, through every scene.
 */
using UnityEngine;

public class BJABManager : MonoBehaviour
{
	static BJABManager instance_;

	public static BJABManager GetInstance()
	{
		if (instance_ == null)
		{
			GameObject go = new GameObject("BJABManager");
			DontDestroyOnLoad(go);
			instance_ = go.AddComponent<BJABManager>();
		}
		return instance_;
	}
}
