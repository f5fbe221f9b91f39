/*
 * Skill step that moves the caster and targets to displayLayer, or back with isRecoveryCamera. It
 * makes camera3D draw only that layer or restores CameraManager's saved culling mask, hides or
 * shows buffs, sets the background colour, and switches the battle UI camera between BattleUI and
 * BattleEffectUI.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TBDCameraLayerPlayer : TBDSkillItemPlayer {
    public string displayLayer;
    public bool isRecoveryCamera;
    public bool isNoDisableBuff;
    public Color backColor;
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

        Camera camera3D = CameraManager.GetInstance().camera3D;
        //恢复原来的摄像机
        if (isRecoveryCamera) {
            //显示buff
            if (!isNoDisableBuff) {
                // The buff calls use cast without the null check above, so a caster is required
                // when isNoDisableBuff is false.
                cast.ShowBuff(true);
            }
            //恢复原有的culling层
            camera3D.cullingMask = CameraManager.GetInstance().GetCullMask();
        } else {
            //隐藏buff
            if (!isNoDisableBuff) {
                cast.ShowBuff(false);
            }
            // Example: a layer at index 9 gives a mask of 1 << 9 = 512, so only that layer is
            // drawn. An unknown name gives -1, and the shift then selects layer 31.
            camera3D.cullingMask = 1 << LayerMask.NameToLayer(displayLayer);
            skillPlayer.SetLayer(displayLayer);
        }
        camera3D.backgroundColor = this.backColor;
        //UI层级的改变
        string battleUILayer = isRecoveryCamera ? "BattleUI" : "BattleEffectUI";
        // Only one UI layer is drawn at a time.
        CameraManager.GetInstance().battleUICamera.cullingMask = 1 << LayerMask.NameToLayer(battleUILayer);
        yield return 0;
    }
}
