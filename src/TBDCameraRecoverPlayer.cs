/*
 * Skill step that does nothing and ends one frame after it starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDCameraRecoverPlayer : TBDSkillItemPlayer {
    
    override  public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
    {

        yield return 0;
    }

}
