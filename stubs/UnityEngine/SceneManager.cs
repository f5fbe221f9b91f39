// Stand-in for the Unity engine's scene loading: loading a scene destroys the root objects that were not
// kept with DontDestroyOnLoad, as the engine does, then puts in the objects the scene holds: those of
// res/prefabs/<scene name>.json, when the scene has any.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			foreach (GameObject go in new System.Collections.Generic.List<GameObject>(FrameLoop.Roots))
				if (!FrameLoop.s_Persistent.Contains(go))
					Object.DestroyImmediate(go);
			if (System.IO.File.Exists(System.IO.Path.Combine(Application.streamingAssetsPath, "prefabs", sceneName + ".json")))
				Object.Instantiate(Resources.Load<GameObject>(sceneName)).name = sceneName;
		}
	}
}
