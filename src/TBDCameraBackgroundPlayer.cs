/*
 * Skill step that sets the background colour of CameraManager's camera3D to backColor and ends one
 * frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class TBDCameraBackgroundPlayer : TBDSkillItemPlayer {
    public Color backColor;
    override  public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
    {
        Camera camera3D = CameraManager.GetInstance().camera3D;
       camera3D.backgroundColor = this.backColor;
        yield return 0;
    }
}
