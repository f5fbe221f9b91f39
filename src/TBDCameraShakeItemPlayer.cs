/*
 * Skill step that starts a CameraShake on cameraObj, or on the current 3D camera, and ends one
 * frame later. Unless IsCustom is set, fixed presets chosen by IsMainSkillByName overwrite the
 * inspector values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDCameraShakeItemPlayer : TBDSkillItemPlayer {
    public bool IsCustom = false;
    public GameObject cameraObj;
    public float shakeDecay = 0.002f;
    public float coefShakeIntensity = 0.3f;

    override public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
    {
        if (!IsCustom)
        {
            if (skillPlayer.IsMainSkillByName())
            {
                shakeDecay = 0.002f;
                coefShakeIntensity = 0.04f;
            }
            else
            {
                shakeDecay = 0.003f;
                coefShakeIntensity = 0.02f;
            }
        }

        if (cameraObj == null)
        {
            cameraObj = CameraManager.GetInstance().GetCurCamera3D().gameObject;
        }
        // Both values are multiplied by 1000: the main-skill preset passes a decay of 2 and an
        // intensity of 40.
        CameraShake shake = CameraShake.Create(new GameObject("shake"), cameraObj, shakeDecay * 1000, coefShakeIntensity * 1000);
        shake.Execute();

        yield return 0;
    }

}
