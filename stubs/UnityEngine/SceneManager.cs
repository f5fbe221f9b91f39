// Stand-in for the Unity engine's scene loading: the scenes hold no content here, so loading one only
// destroys the root objects that were not kept with DontDestroyOnLoad, as the engine does.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in new System.Collections.Generic.List<GameObject>(FrameLoop.Roots))
				if (!FrameLoop.s_Persistent.Contains(go))
					Object.DestroyImmediate(go);
		}
	}
}
