/*
 * Skill step that adds an instance of a camera rig under the parent of the current 3D camera. When
 * cameraChangeObj is not set, the rig is loaded from the asset bundle, so TBDskill must be set in
 * that case. The loaded object is stored in the field and reused on later runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDCameraShakeBigPlayer : TBDSkillItemPlayer {
    public GameObject cameraObj;
    public GameObject cameraChangeObj;
    public GameObject TBDskill;

    override public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
    {
        if (cameraObj == null)
        {
            cameraObj = CameraManager.GetInstance().GetCurCamera3D().gameObject;
        }
        if (cameraChangeObj == null)
        {
            // Example: a TBDskill object named Fire loads MainCameraFire.
            string prefabName = "MainCamera" + TBDskill.name;
            cameraChangeObj = AssetBundleLoad.Instance.CreateGameObject(prefabName);
        }
        NGUITools.AddChild(cameraObj.transform.parent.gameObject, cameraChangeObj);
        yield return 0;
    }


}
