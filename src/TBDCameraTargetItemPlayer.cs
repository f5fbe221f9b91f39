/*
 * Skill step whose inspector fields hold a focus distance, an offset, an orthographic size, an
 * ease type and a caster flag; ExecuteImpl only waits one frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDCameraTargetItemPlayer : TBDSkillItemPlayer
{
    public float focusingDis = 2.0f;
    public Vector3 targetOffset = new Vector3(0, 0, 0);
    public float orthoSize;
    public Holoville.HOTween.EaseType moveEaseType;
    public bool isCast;


    override public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
    {
        yield return 0;
    }
}
