/*
 * Sets the flicker camera's background to backColor and starts a CameraFlicker between it and the
 * 3D camera for finishTime with interval flickerInterval_. The item waits that same time.
 */
using System.Collections;
using UnityEngine;

public class TBDFlickerItemPlayer : TBDSkillItemPlayer {

    public Color backColor;
    public float flickerInterval_ = 1.0f;
     
    public override IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer) {
        Camera normalCamera = CameraManager.GetInstance().camera3D;
        Camera flickerCamera = CameraManager.GetInstance().flickerCamera;
       
        flickerCamera.backgroundColor = backColor;

        CameraFlicker.Create(new GameObject("flicker"), flickerCamera, normalCamera, flickerInterval_, finishTime).Execute();

        yield return new WaitForSeconds(finishTime);
    }
}
