/*
 * Skill step like the layer step, but it uses CameraManager's mask camera. Entering activates that
 * camera, limits it to displayLayer and sets the skill's layer; recovering deactivates it, and
 * both set the mask colour. The caster and targets change layer either way, the UI camera switches
 * between BattleUI and BattleEffectUI, and ChangeBUICamerFV receives the recovery flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDCameraMaskPlayer : TBDSkillItemPlayer {
    public string displayLayer;
    public bool isRecoveryCamera;
    public bool isNoDisableBuff;
    public Color maskColor;
    override  public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
    {
	    List<TBDViewAgent> targets = skillPlayer.GetTargetAgents();
	    if (targets != null)
	    {
	        foreach(TBDViewAgent target in targets)
	        {
	             target.ChangeLayer(displayLayer, isRecoveryCamera);
	        }
	    }
	      
	    TBDViewAgent cast = skillPlayer.GetCastAgent();
	    if (cast!=null)
	    {
            cast.ChangeLayer( displayLayer, isRecoveryCamera);
	    }

        Camera maskCamera = CameraManager.GetInstance().maskCamera;
        GameObject maskNode = null;
        // Unity's bool test on a Camera is false for a missing or destroyed camera. In that case
        // the buff and mask steps are skipped, but layers and UI still change.
        if (maskCamera) {
            maskNode = maskCamera.gameObject;
        }
        if (maskNode != null) {
            //恢复原来的摄像机
            if (isRecoveryCamera) {
                //显示buff
                if (!isNoDisableBuff) {
                    // A caster is required here unless isNoDisableBuff is set.
                    cast.ShowBuff(true);
                }
                //恢复原有的culling层
                maskNode.SetActive(false);
                maskCamera.enabled = false;
            } else {
                //隐藏buff
                if (!isNoDisableBuff)
                {
                    cast.ShowBuff(false);
                }
                maskNode.SetActive(true);
                maskCamera.enabled = true;
                maskCamera.cullingMask = 1 << LayerMask.NameToLayer(displayLayer);
                // SetLayer on the skill runs only when entering and only when a mask camera
                // exists.
                skillPlayer.SetLayer(displayLayer);
            }
            // The mask colour is applied on recovery as well.
            CameraManager.GetInstance().SetMaskColor(this.maskColor);
        }
        //UI层级的改变
        string battleUILayer = isRecoveryCamera ? "BattleUI" : "BattleEffectUI";
        CameraManager.GetInstance().battleUICamera.cullingMask = 1 << LayerMask.NameToLayer(battleUILayer);
        CameraManager.GetInstance().ChangeBUICamerFV(this.isRecoveryCamera);
        yield return 0;
    }
}
