/*
 * Loads a battle environment under this object. Awake waits until AssetBundleLoad exists. InitImpl
 * then instantiates the named prefab, re-resolves its shaders, optionally builds a camera node
 * with a BattleCameraController, and subscribes to two events. One event destroys the environment
 * child. The other, on scene end, either removes the cached object or hides it for reuse, and
 * OnDestroy removes both listeners.
 */
using UnityEngine;
using System.Collections;

public class BattlePreLoad : MonoBehaviour
{
	public string objectName;
	/// <summary>
	/// When false, Awake returns at once, so no scene, camera or listeners are set up.
	/// </summary>
	public bool isPreLoad = true;
	public bool IsCameraTurn = true;
	private static string lastObjectName = string.Empty;
	private void Awake ()
	{
		if (!isPreLoad) {
			return;
		}
		if (AssetBundleLoad.Instance == null) {
			StartCoroutine (Init ());
		} else {
			InitImpl ();
		}
	}
	
	protected IEnumerator Init ()
	{
		// Polls every frame until the loader singleton exists.
		while (AssetBundleLoad.Instance == null) {
			yield return null;
		}
		InitImpl ();
		yield return null;
	}
	
	protected void InitImpl ()
	{
		EventNotificationCenter.GetInstance ().AddListener ("recovery_ui_in_battle", DelEnviromentObj);
		EventNotificationCenter.GetInstance ().AddListener<HTScene>("end_scene", StartScene);
		BuildNewBattle ();
		if (IsCameraTurn) {
			BuildCameraNode ();
		}
		lastObjectName = objectName;
	}


    private void DelEnviromentObj()
    {
        StartCoroutine(YieldDestroy());
    }

	IEnumerator YieldDestroy()
	{
		// Waits one frame before searching for the child named objectName; assets are unloaded
		// only when that child was found.
		yield return 0;
		GameObject obj = FindObjBJUtility.FindChild (gameObject, objectName);
		if (obj != null) {
			Destroy (obj);
			obj = null;
			ApplicationManager.GetInstance ().UnloadUnusedAssets ();
		}
	}


	private void BuildCameraNode ()
	{
		GameObject cameraNode = AssetBundleLoad.Instance.CreateGameObject ("CameraNode");
		Vector3 localPos = cameraNode.transform.localPosition;
		// Depends on hierarchy order: the parent's second child holds the camera node, and that
		// child's first child is the camera. The node's prefab local position is kept through
		// reparenting.
		NGUIUtility.SetParent (cameraNode, transform.parent.GetChild (1).gameObject);
		cameraNode.transform.localPosition = localPos;
		cameraNode.transform.localRotation = Quaternion.identity;
		cameraNode.transform.localScale = Vector3.one;
		SetCameraController (cameraNode);
	}
	
	private void SetCameraController (GameObject cameraNode)
	{
		GameObject camera = transform.parent.GetChild (1).GetChild (0).gameObject;
		camera.AddComponent<GUILayer> ();
		camera.AddComponent<FlareLayer> ();
		camera.AddComponent<BattleCameraController> ();
		camera.GetComponent<BattleCameraController> ().InitConfig (cameraNode);	
	}

	private void BuildNewBattle ()
	{
		BJDebug.Log ("awake: scene: begin" + Time.realtimeSinceStartup);
		GameObject tacticsScene = AssetBundleLoad.Instance.CreateGameObject (objectName);

		SetParent (tacticsScene);
		BJDebug.Log ("awake: scene end: " + Time.realtimeSinceStartup);
	}
	
	private void SetParent (GameObject go)
	{
		NGUIUtility.SetParent (go, gameObject);
		go.transform.localPosition = new Vector3 (0, 0, 0);
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		ResetShaderImpl (go);
	}

	private void StartScene(HTScene scene)
	{
		// Only these three scenes drop the cached object and reset lastObjectName; for any other
		// scene the object is detached and deactivated.
		if (scene.GetName () == "MainScene" 
			|| scene.GetName () == "VisitScene" 
			|| scene.GetName () == "TestLoadScene"
			) {
			BJDebug.Log("remove battle scene res " + scene.GetName());
			AssetBundleLoad.Instance.RemoveSpeicalObj(objectName);
			lastObjectName = string.Empty;
		} else {
			BJDebug.Log("unactive battle scene res ");
			GameObject go = AssetBundleLoad.Instance.GetSpecialObj(objectName);
			if(go!=null){
				go.transform.parent = null;
				go.SetActive(false);
			}
		}
	}

	private void OnDestroy ()
	{
		BJDebug.Log ("destroy now ");
		EventNotificationCenter.GetInstance ().RemoveListener ("recovery_ui_in_battle", DelEnviromentObj);
		EventNotificationCenter.GetInstance().RemoveListener<HTScene>("end_scene", StartScene);
	}
	
	protected void ResetShaderImpl (GameObject go)
	{
		Renderer[] renderers = go.GetComponentsInChildren<Renderer> ();
		foreach (Renderer renderer in renderers) {
			foreach (Material m in renderer.materials) {
				string shaderName = m.shader.name;
				// Each material gets the shader looked up again by its own shader name.
				m.shader = Shader.Find (shaderName);
			}
		}
	}
}

#region  prefab
public class BundleDependencyType
{
	public const string Unit = "unitpublic";
}
#endregion
