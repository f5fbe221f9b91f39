/*
 * Skill step that either switches the battle view to this node's own camera at the caster or
 * returns to the normal camera. Switching places the node at the caster model's position and
 * rotation, makes newCamera current, scales its parent to the caster's scale, and moves the skill
 * to the BattleEffectCamera layer. Recovery resets the current camera and puts the caster back on
 * the Charactor layer.
 */
using UnityEngine;
using System.Collections;

public class TBDCameraNode : TBDSkillItemPlayer{
	public bool isRecoveryCamera;
	public Camera newCamera = null;
	public bool isCloseOtherCamera = false;
	public bool isHideOtherAgent = false;

	/// <summary>
	/// Does not run the step now; it only stores the skill player and sets executeWhenEnable_.
	/// </summary>
	public override void ExecuteWhenEnable (TBDSkillPlayer skillPlayer)
	{
		skillPlayer_ = skillPlayer;
		executeWhenEnable_ = true;
	}

	override public IEnumerator ExecuteImpl(TBDSkillPlayer skillPlayer)
	{
		if (!isRecoveryCamera)
		{
			TBDViewAgent cast = skillPlayer.GetCastAgent();
			this.transform.position = cast.GetModel().transform.position;
			this.transform.eulerAngles = cast.GetModel().transform.eulerAngles;
			newCamera.gameObject.SetActive(true);
			CameraManager.GetInstance().SetCurCamera3D(newCamera);
			//缩放摄像机
			newCamera.transform.parent.localScale = cast.GetScaleVec();

			if (isCloseOtherCamera)
			{
				CameraManager.GetInstance().EnableAllCameras(false);
			}

			
			skillPlayer.SetLayer("BattleEffectCamera");
			// When isHideOtherAgent is set, the caster model and all its children are also moved
			// to BattleEffectCamera.
			if (isHideOtherAgent)
			{
				BJUtility.ChangeLayer(cast.GetModel().gameObject, "BattleEffectCamera", true);
			}
		}
		else
		{
			CameraManager.GetInstance().ResetCurCamera3D();

			if (isCloseOtherCamera)
			{
				// Cameras are enabled again only when this recovery node has the same
				// isCloseOtherCamera setting as the switching node.
				CameraManager.GetInstance().EnableAllCameras(true);
			}

			newCamera.gameObject.SetActive(false);
			TBDViewAgent cast = skillPlayer.GetCastAgent();
			BJUtility.ChangeLayer( cast.GetModel().gameObject, "Charactor", true);
		}
		yield return 0;
	}

}
